/*
 * Process-wide static cache of open SQLite connections, keyed by a caller-chosen string.
 */
using SQLite;
using System;
using System.Collections.Generic;

namespace Melvano.TabletV3.Shared
{
    public static class MemoryStorage
    {
        public static Dictionary<String, SQLiteConnection> OpenDatabases = new Dictionary<String, SQLiteConnection>();
    }
}

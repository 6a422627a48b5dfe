/*
 * Runs SQL directly through the SQLitePCL raw API, using the SQLiteConnection shared for the
 * database path. ExecuteQuery and ExecuteNonQuery both go through Run. Run prepares the statement,
 * binds each parameter by name through ParameterName and Bind, steps through the rows and passes
 * each row to a callback. Every statement runs under a lock on the shared connection, so managers
 * built for the same path take turns. ColumnValue builds the query rows as dictionaries, and
 * ObjectMapper's JSON round trip maps them onto T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
using SQLite;
using SQLitePCL;

namespace Melvano.TabletV3.Data
{
    /// <summary>
    /// Runs SQL with named parameters on the database file at the given path. The connection is
    /// opened once per path and kept in MemoryStorage.OpenDatabases.
    /// </summary>
    public class SQLManager
    {
        /// <summary>
        /// This connection is shared with every other SQLManager for the same path, and it is also
        /// the object each statement locks on.
        /// </summary>
        private readonly SQLiteConnection Connection;

        public SQLManager(string DatabasePath)
        {
            // The lock stops two managers created at once for a new path from both opening a
            // connection. The second one finds the entry the first one stored.
            lock (MemoryStorage.OpenDatabases)
            {
                if (!MemoryStorage.OpenDatabases.TryGetValue(DatabasePath, out Connection))
                {
                    Connection = new SQLiteConnection(DatabasePath);
                    MemoryStorage.OpenDatabases[DatabasePath] = Connection;
                }
            }
        }

        /// <summary>
        /// Rows of the query, each as column -> value for Dictionary&lt;string, object&gt;, otherwise
        /// with the columns mapped onto T's properties
        /// </summary>
        public List<T> ExecuteQuery<T>(string Query, Dictionary<string, object> Parameters)
        {
            // Rows are always collected as dictionaries first, whatever T is, while Run holds the
            // connection lock.
            var rows = new List<Dictionary<string, object>>();
            Run(Query, Parameters, stmt =>
            {
                var row = new Dictionary<string, object>();
                // Rows are keyed by column name. If two columns share a name, such as an ID from
                // each table in a join, the later column overwrites the earlier one.
                for (int c = 0; c < raw.sqlite3_column_count(stmt); c++)
                {
                    row[raw.sqlite3_column_name(stmt, c).utf8_to_string()] = ColumnValue(stmt, c);
                }
                rows.Add(row);
            });
            // When T is Dictionary<string, object>, the rows are returned as built. Each value is
            // a long, double, string, byte[] or null, as ColumnValue gives it.
            if (typeof(T) == typeof(Dictionary<string, object>))
            {
                return rows.Cast<T>().ToList();
            }
            // Null columns are left out so that the properties keep their defaults.
            return rows.Select(row => ObjectMapper.DictionaryToObject<T>(row.Where(c => c.Value != null).ToDictionary(c => c.Key, c => c.Value))).ToList();
        }

        /// <summary>
        /// Runs the statement and returns the number of rows it changed
        /// </summary>
        public int ExecuteNonQuery(string Query, Dictionary<string, object> Parameters)
        {
            // The lock covers both Run and sqlite3_changes, so the count cannot come from another
            // statement run on the shared connection in between. Monitor locks are reentrant, so
            // Run can take the same lock again.
            lock (Connection)
            {
                // The callback is empty, so any rows the statement returns are stepped through and
                // dropped.
                Run(Query, Parameters, stmt => { });
                return raw.sqlite3_changes(Connection.Handle);
            }
        }

        private void Run(string Query, Dictionary<string, object> Parameters, Action<sqlite3_stmt> onRow)
        {
            lock (Connection)
            {
                var db = Connection.Handle;
                // sqlite3_prepare_v2 compiles only the first statement in Query. In a string of
                // several statements joined by ;, only the first one runs.
                if (raw.sqlite3_prepare_v2(db, Query, out sqlite3_stmt stmt) != raw.SQLITE_OK)
                {
                    throw SQLiteException.New(SQLite3.Result.Error, raw.sqlite3_errmsg(db).utf8_to_string());
                }
                // Disposing the statement finalizes it, even when binding or stepping throws.
                using (stmt)
                {
                    // A null Parameters binds nothing. Any parameter left unbound acts as NULL in
                    // SQLite.
                    foreach (var parameter in Parameters ?? new Dictionary<string, object>())
                    {
                        // A key that matches no parameter in the statement gets index 0. SQLite
                        // rejects a bind at index 0, so that value is not bound.
                        Bind(stmt, raw.sqlite3_bind_parameter_index(stmt, ParameterName(Query, parameter.Key)), parameter.Value);
                    }
                    int rc;
                    // SQLITE_DONE is the only normal end. Any other result, such as a constraint
                    // failure or a busy database, throws with SQLite's message.
                    while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
                    {
                        onRow(stmt);
                    }
                    if (rc != raw.SQLITE_DONE)
                    {
                        throw SQLiteException.New(SQLite3.Result.Error, raw.sqlite3_errmsg(db).utf8_to_string());
                    }
                }
            }
        }

        /// <summary>
        /// "@Name" and ":Name" stay as given; a bare name binds to the statement's @Name or :Name
        /// </summary>
        private static string ParameterName(string Query, string Name)
        {
            if (Name.StartsWith("@") || Name.StartsWith(":"))
            {
                return Name;
            }
            // Example: for the name "Id", a query containing ":Id" at a word boundary binds ":Id";
            // otherwise it binds "@Id". The \b stops ":IdList" from matching.
            return (Regex.IsMatch(Query, ":" + Regex.Escape(Name) + @"\b") ? ":" : "@") + Name;
        }

        private static void Bind(sqlite3_stmt stmt, int index, object value)
        {
            switch (value)
            {
                case null:
                    raw.sqlite3_bind_null(stmt, index);
                    break;
                case bool b:
                    // SQLite has no boolean type, so true and false are stored as 1 and 0.
                    raw.sqlite3_bind_int64(stmt, index, b ? 1 : 0);
                    break;
                case byte[] bytes:
                    raw.sqlite3_bind_blob(stmt, index, bytes);
                    break;
                case double _:
                case float _:
                case decimal _:
                    // decimal goes through double, so digits beyond about 15 to 17 significant
                    // figures are lost.
                    raw.sqlite3_bind_double(stmt, index, Convert.ToDouble(value));
                    break;
                case long _:
                case int _:
                case short _:
                case byte _:
                    // Unsigned types other than byte, such as uint and ulong, are not matched here
                    // and fall through to text.
                    raw.sqlite3_bind_int64(stmt, index, Convert.ToInt64(value));
                    break;
                default:
                    // Any other value, such as a DateTime or Guid, is bound as its ToString()
                    // text. For DateTime that text depends on the current culture.
                    raw.sqlite3_bind_text(stmt, index, value.ToString());
                    break;
            }
        }

        private static object ColumnValue(sqlite3_stmt stmt, int column)
        {
            // The result follows the storage class of the value in this row, not the column's
            // declared type. One column can therefore give a long in one row and a string in
            // another.
            switch (raw.sqlite3_column_type(stmt, column))
            {
                case raw.SQLITE_INTEGER:
                    return raw.sqlite3_column_int64(stmt, column);
                case raw.SQLITE_FLOAT:
                    return raw.sqlite3_column_double(stmt, column);
                case raw.SQLITE_TEXT:
                    return raw.sqlite3_column_text(stmt, column).utf8_to_string();
                case raw.SQLITE_BLOB:
                    // ToArray copies the bytes into a new array that stays valid after the
                    // statement moves on.
                    return raw.sqlite3_column_blob(stmt, column).ToArray();
                default:
                    return null;
            }
        }
    }
}

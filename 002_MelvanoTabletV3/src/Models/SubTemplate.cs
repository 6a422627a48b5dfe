/*
 * Maps rows of the SubTemplate table, each a Description with a FileName, plus the common status,
 * modified and sync columns.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SubTemplate")]
    public class SubTemplate
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// FileName is nullable text, and nothing here checks that it names an existing file.
        /// </summary>
        public string FileName { get; set; }
    }
}

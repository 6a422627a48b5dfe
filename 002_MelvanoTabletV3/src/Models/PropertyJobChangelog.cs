/*
 * Maps rows of the PropertyJobChangelog table, each recording a required PropertyJobID together
 * with a PropertyJobCode and the usual status, modified and sync columns.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("PropertyJobChangelog")]
    public class PropertyJobChangelog
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        [NotNullAttribute]
        public int PropertyJobID { get; set; }

        /// <summary>
        /// The code is nullable text, while the job ID is required.
        /// </summary>
        public string PropertyJobCode { get; set; }
    }
}

/*
 * Maps rows of the JobStatusRequiredFieldMapping table, each linking a JobStatusID to a
 * JobStatusRequiredFieldID.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("JobStatusRequiredFieldMapping")]
    public class JobStatusRequiredFieldMapping
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        /// <summary>
        /// Both link columns are nullable strings, so a row can exist with either side missing.
        /// </summary>
        public string JobStatusID { get; set; }

        public string JobStatusRequiredFieldID { get; set; }
    }
}

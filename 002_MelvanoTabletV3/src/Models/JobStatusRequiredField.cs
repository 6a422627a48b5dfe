/*
 * Maps rows of the JobStatusRequiredField table, each naming one field by FieldName and TableName,
 * with a DisplayName for showing it.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("JobStatusRequiredField")]
    public class JobStatusRequiredField
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        public string FieldName { get; set; }

        public string DisplayName { get; set; }

        public string TableName { get; set; }

        /// <summary>
        /// ParentID is a string, so code that matches it against an integer ID has to convert one
        /// side.
        /// </summary>
        public string ParentID { get; set; }
    }
}

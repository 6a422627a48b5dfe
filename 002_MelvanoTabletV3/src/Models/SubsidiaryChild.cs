/*
 * Maps rows of the SubsidiaryChild table, each linking a row of another table, named by
 * SourceTableName and SourceTableID, to an optional SubsidiaryID.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SubsidiaryChild")]
    public class SubsidiaryChild
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        public string SourceTableName { get; set; }

        /// <summary>
        /// SourceTableID is a plain int, so an unset value is stored as 0.
        /// </summary>
        public int SourceTableID { get; set; }

        public int? SubsidiaryID { get; set; }

        /// <summary>
        /// AllAllowed is a nullable flag with a third state, null.
        /// </summary>
        public bool? AllAllowed { get; set; }
    }
}

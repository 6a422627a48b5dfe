/*
 * Maps rows of the SystemUserBranch table, each linking a SystemUserID to a BranchID. A row holds
 * a job title, email, position and external IDs, a send flag with its reason, audit counts, the
 * dates added and made inactive, and an IsActive flag.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SystemUserBranch")]
    public class SystemUserBranch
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
        public int BranchID { get; set; }

        [NotNullAttribute]
        public int SystemUserID { get; set; }

        public string JobTitle { get; set; }

        public string ReapitUserID { get; set; }

        public string Email { get; set; }

        public string Position { get; set; }

        public string JudoID { get; set; }

        /// <summary>
        /// This send flag is required and pairs with the nullable reason text that follows it.
        /// </summary>
        [NotNullAttribute]
        public bool SendToReapit { get; set; }

        public string NotToReapitReason { get; set; }

        /// <summary>
        /// BrochuresToAudit and BrochuresToAuditCount are separate nullable ints, and the class
        /// does not relate them.
        /// </summary>
        public int? BrochuresToAudit { get; set; }

        public string DateAdded { get; set; }

        public string DateInactive { get; set; }

        /// <summary>
        /// IsActive is stored apart from DateInactive, so the two can disagree unless writers set
        /// both.
        /// </summary>
        [NotNullAttribute]
        public bool IsActive { get; set; }

        public int? BrochuresToAuditCount { get; set; }
    }
}

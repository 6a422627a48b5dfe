/*
 * Maps rows of the SignatureOption table, each a described option with a required IsRequired flag
 * and an optional AppliesTo number.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SignatureOption")]
    public class SignatureOption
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

        [NotNullAttribute]
        public bool IsRequired { get; set; }

        /// <summary>
        /// AppliesTo is a nullable int, so null stays distinct from 0.
        /// </summary>
        public int? AppliesTo { get; set; }
    }
}

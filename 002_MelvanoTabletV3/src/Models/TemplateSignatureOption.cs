/*
 * Maps rows of the TemplateSignatureOption table, each linking one TemplateID to one
 * SignatureOptionID with a required IsRequired flag.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("TemplateSignatureOption")]
    public class TemplateSignatureOption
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
        public int TemplateID { get; set; }

        [NotNullAttribute]
        public int SignatureOptionID { get; set; }

        /// <summary>
        /// This IsRequired belongs to the link and sits alongside SignatureOption's own IsRequired
        /// column. The class does not decide which one applies.
        /// </summary>
        [NotNullAttribute]
        public bool IsRequired { get; set; }
    }
}

/*
 * Maps rows of the TemplateRequiredFieldTemplate table, each linking one TemplateID to one
 * TemplateRequiredFieldID.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("TemplateRequiredFieldTemplate")]
    public class TemplateRequiredFieldTemplate
    {
        public int ID { get; set; }
        public int? Status { get; set; }
        public string Modified { get; set; }
        public int? ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        /// <summary>
        /// Both link IDs are plain ints, so an unset link is stored as 0.
        /// </summary>
        public int TemplateID { get; set; }
        public int TemplateRequiredFieldID { get; set; }
    }
}

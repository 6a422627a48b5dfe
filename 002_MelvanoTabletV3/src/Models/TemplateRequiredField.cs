/*
 * Maps rows of the TemplateRequiredField table, each naming a field by TableName, FieldName and
 * ControlName, with a DisplayName and an optional ParentFieldID.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("TemplateRequiredField")]
    public class TemplateRequiredField
    {
        public int ID { get; set; }
        /// <summary>
        /// Status and ModifiedUserID are nullable and carry no NOT NULL attribute, so rows may lack
        /// them.
        /// </summary>
        public int? Status { get; set; }
        public string Modified { get; set; }
        public int? ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string DisplayName { get; set; }
        public string FieldName { get; set; }
        public string TableName { get; set; }
        public int? ParentFieldID { get; set; }
        public string ControlName { get; set; }
    }
}

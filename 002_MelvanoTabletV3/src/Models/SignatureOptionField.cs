/*
 * Maps rows of the SignatureOptionField table, each tied to a SignatureOptionID and naming a
 * TableName and FieldName with a LogicalOperator and a Value.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("SignatureOptionField")]
    public class SignatureOptionField
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        [NotNullAttribute]
        public int ModifiedUserID { get; set; }

        public string LastSyncDate { get; set; }

        public int? SignatureOptionID { get; set; }

        public string TableName { get; set; }

        public string FieldName { get; set; }

        /// <summary>
        /// LogicalOperator and Value are both text, so any code that applies them must interpret
        /// and convert them itself.
        /// </summary>
        public string LogicalOperator { get; set; }

        public string Value { get; set; }
    }
}

/*
 * Maps rows of the TemplateTextbox table, each a text box on one TemplateID. A row holds a
 * SortOrder, a required decimal Width and Length, a name, a ControlName, and optional font size
 * and character limits.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("TemplateTextbox")]
    public class TemplateTextbox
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
        public int SortOrder { get; set; }

        [NotNullAttribute]
        public decimal Width { get; set; }

        [NotNullAttribute]
        public decimal Length { get; set; }

        public string Name { get; set; }

        public string ControlName { get; set; }

        /// <summary>
        /// The min and max limits are separate nullable columns, so null means no value is stored.
        /// Nothing here checks that a minimum does not exceed its maximum.
        /// </summary>
        public decimal? MinFontSize { get; set; }

        public decimal? MaxFontSize { get; set; }

        public int? MinCharacters { get; set; }

        public int? MaxCharacters { get; set; }
    }
}

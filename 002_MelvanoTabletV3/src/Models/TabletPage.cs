/*
 * Holds one page record: an int ID, a ParentID that refers to another record's ID, a menu name, a
 * display name, a code name, a visibility flag and an int sort order. Status is a bool here, while
 * AttachmentVM keeps Status as an int.
 */
namespace Melvano.TabletV3.Models
{
    public class TabletPage
    {
        public int ID { get; set; }
        public bool Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string Menu { get; set; }
        public string DisplayName { get; set; }
        public int ParentID { get; set; }
        public bool IsVisible { get; set; }
        public string CodeName { get; set; }
        public int SortOrder { get; set; }
    }
}

/*
 * Locates one help entry by MajorTab, MinorTab and Field strings and points to its content through
 * FileName and FileType; TemplateID is optional.
 */
namespace Melvano.TabletV3.Models
{
    public class Help
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string MajorTab { get; set; }
        public string MinorTab { get; set; }
        public string Field { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// AllowDefaultText is a plain bool, false unless set.
        /// </summary>
        public bool AllowDefaultText { get; set; }
        public string HelpType { get; set; }
        public int? TemplateID { get; set; }
        public string FileType { get; set; }
    }
}

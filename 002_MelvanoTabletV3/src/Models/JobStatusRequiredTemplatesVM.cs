/*
 * Copies every JobStatusRequiredTemplates property and adds a Value string; with no shared base
 * type, changes to one class do not reach the other.
 */
namespace Melvano.TabletV3.Models
{
    public class JobStatusRequiredTemplatesVM
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int CYRODEXFieldID { get; set; }
        public int TemplateID { get; set; }
        public int? TemplateTypeID { get; set; }
        public string Value { get; set; }
    }
}

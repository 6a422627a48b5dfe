/*
 * Links a CYRODEXFieldID to a TemplateID as required ints, with an optional TemplateTypeID;
 * nothing here checks the IDs against other records.
 */
namespace Melvano.TabletV3.Models
{
    public class JobStatusRequiredTemplates
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int CYRODEXFieldID { get; set; }
        public int TemplateID { get; set; }
        public int? TemplateTypeID { get; set; }
    }
}

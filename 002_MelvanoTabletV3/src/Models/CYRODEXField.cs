/*
 * Holds one coded lookup value: an integer Code with Value and Description text, optional
 * ParentID, StoreIn and GroupID integers, and job status and property type settings.
 */
namespace Melvano.TabletV3.Models
{
    public class CYRODEXField
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int Code { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
        public int? ParentID { get; set; }
        public int? StoreIn { get; set; }
        public int? GroupID { get; set; }
        public int? JobStatusReminderPeriod { get; set; }
        /// <summary>
        /// JobStatusIsCompleted is non-nullable and reads false when unset, while
        /// JobStatusReminderPeriod is int? and may be absent.
        /// </summary>
        public bool JobStatusIsCompleted { get; set; }
        public int? AudioAgentPropertyType { get; set; }
        public int? VLivePropertyType { get; set; }
        public int? SystemUserID { get; set; }
        public bool? IsAPhotoIDDocument { get; set; }
        public string ContactDetails { get; set; }
    }
}

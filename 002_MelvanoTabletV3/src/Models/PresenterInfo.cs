/*
 * Links a SystemUserID to a PropertyJobID with StartTime, EndTime and Comments; the times are
 * strings, so the class never checks that start comes before end.
 */
namespace Melvano.TabletV3.Models
{
    public class PresenterInfo
    {
        public int ID { get; set; }     
        public int Status { get; set; } 
        public string Modified { get; set; }    
        public int ModifiedUserID { get; set; } 
        public string LastSyncDate { get; set; }
        public int PropertyJobID { get; set; }
        public int SystemUserID { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Comments { get; set; }
    }
}

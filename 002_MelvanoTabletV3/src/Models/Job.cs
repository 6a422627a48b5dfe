/*
 * Holds a job's ClientID with its creator and CreatedDate, which is a string like the other dates,
 * so no format is enforced.
 */
namespace Melvano.TabletV3.Models
{
    public class Job
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int ClientID { get; set; }
        public string CreatedDate { get; set; }
        public int CreatedUserID { get; set; }
    }
}

/*
 * A plain data record. Its integers default to 0 and its string dates to null when a value is
 * absent.
 */
namespace Melvano.TabletV3.Models
{
    public class PContact
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
    }
}

/*
 * Like the other models, but ModifiedUserID is int? and stays null rather than 0. It also has
 * Address1.
 */
namespace Melvano.TabletV3.Models
{
    public class SystemUser
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int? ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string Address1 { get; set; }
    }
}

/*
 * Holds a profile user's ID, user name, first and last names and password string alongside a
 * LoggedInUserID; all are plain properties with no validation.
 */
namespace Melvano.TabletV3.Models
{
    public class ProfileUserInfo
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int LoggedInUserID { get; set; }
        public int ProfileUserID { get; set; }
        public string ProfileUserName { get; set; }
        public string ProfileUserPassword { get; set; }
        public string ProfileUserFirstName { get; set; }
        public string ProfileUserLastName { get; set; }
    }
}

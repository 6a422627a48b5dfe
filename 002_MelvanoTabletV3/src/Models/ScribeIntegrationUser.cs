/*
 * Maps rows of the ScribeIntegrationUser table, linking a SystemUserID to a ScribeID and ProfileID
 * with a login name, password text, an access token and its expiry.
 */
using SQLite;

namespace Melvano.TabletV3.Models
{
    [Table("ScribeIntegrationUser")]
    public class ScribeIntegrationUser
    {
        public int ID { get; set; }

        [NotNullAttribute]
        public int Status { get; set; }

        [NotNullAttribute]
        public string Modified { get; set; }

        public string LastSyncDate { get; set; }

        [NotNullAttribute]
        public int SystemUserID { get; set; }

        [NotNullAttribute]
        public int ScribeID { get; set; }

        [NotNullAttribute]
        public int ProfileID { get; set; }

        public string Username { get; set; }

        public string Passsword { get; set; }

        public string AccessToken { get; set; }

        /// <summary>
        /// The expiry is a string, so code checking it must parse it before comparing it with a
        /// time.
        /// </summary>
        public string AccessTokenTimeExpiry { get; set; }
    }
}

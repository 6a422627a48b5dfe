/*
 * Like LastSyncTable, but each TableName and LastSyncDate pair also carries a ProfileUserID.
 */
namespace Melvano.TabletV3.Models
{
    public class LastSyncTableForProfileUser
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public int ProfileUserID { get; set; }
        public string TableName { get; set; }
        public string LastSyncDate { get; set; }
    }
}

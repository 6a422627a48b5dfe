/*
 * Records a LastSyncDate string per TableName, with no Modified columns.
 */
namespace Melvano.TabletV3.Models
{
    public class LastSyncTable
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string TableName { get; set; }
        public string LastSyncDate { get; set; }
    }
}

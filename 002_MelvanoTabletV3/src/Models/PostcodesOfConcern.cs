/*
 * Holds one PostCode string per row; the class does no normalising of spacing or case.
 */
namespace Melvano.TabletV3.Models
{
    public class PostcodesOfConcern
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string PostCode { get; set; }
    }
}

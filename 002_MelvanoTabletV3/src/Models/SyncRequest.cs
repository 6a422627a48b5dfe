/*
 * Identifies the sync owner by user ID and company code.
 */
namespace Melvano.TabletV3.Models
{
    public class SyncRequest
    {
        public int UserID { get; set; }
        public string CompanyCode { get; set; }
    }  
}

/*
 * Holds a Code string with an optional decimal Price; MarketingElement and MarketingPackage also
 * carry a JudoCode string.
 */
namespace Melvano.TabletV3.Models
{
    public class JudoCode
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public decimal? Price { get; set; }
        public string Code { get; set; }
    }
} 

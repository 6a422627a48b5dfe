/*
 * Holds one integration record tied to a payment ID and a marketing element ID, with its name,
 * status text, extension, and IntegrationFields as one string whose format is not defined here.
 */
namespace Melvano.TabletV3.Models
{
    public class Integration
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int PropertyJobPaymentID { get; set; }
        public int PropertyJobMarketingElementID { get; set; }
        public string IntegrationName { get; set; }
        public string IntegrationFields { get; set; }
        public string Extension { get; set; }
        public string IntegrationStatus { get; set; }
    }
}

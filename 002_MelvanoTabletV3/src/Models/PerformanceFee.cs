/*
 * Holds fee figures for one PropertyJobID: price achieved, fixed and percentage fees as decimal?,
 * and FeeVAT as a string; no fee is computed here.
 */
namespace Melvano.TabletV3.Models
{
    public class PerformanceFee
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int PropertyJobID { get; set; }
        public decimal? PriceAchieved { get; set; }
        public decimal? FixedFee { get; set; }
        public decimal? PercentageFee { get; set; }
        public string FeeVAT { get; set; }
    }
}

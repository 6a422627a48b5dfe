/*
 * Names a fee class and holds two nullable fees, one labelled with mortgage and one without, plus
 * a FastStartProduct string; decimal keeps money exact in base ten.
 */
namespace Melvano.TabletV3.Models
{
    public class ConveyancingFeeClass
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string Name { get; set; }
        public decimal? FeeWithMortgage { get; set; }
        public decimal? FeeWithoutMortgage { get; set; }
        public string FastStartProduct { get; set; }
    }
}

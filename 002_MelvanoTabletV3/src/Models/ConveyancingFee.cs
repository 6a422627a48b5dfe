/*
 * Holds one fee row for a ConveyancingFeeClass: price band, vendor count, fee, type and
 * description.
 */
using System;

namespace Melvano.TabletV3.Models
{
    public class ConveyancingFee
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        /// <summary>
        /// Both band ends are nullable and never compared here, so either may be missing.
        /// </summary>
        public decimal? PriceLow { get; set; }
        public decimal? PriceHigh { get; set; }
        public int? NumberOfVendors { get; set; }
        public decimal? Fee { get; set; }
        public int? Type { get; set; }
        public int ConveyancingFeeClassID { get; set; }
        public string Description { get; set; }
    }
}

/*
 * Holds address lines, listing and sale figures and dates, and house details for one
 * PropertyJobID, all as plain properties.
 */
namespace Melvano.TabletV3.Models
{
    public class JobHistory
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int PropertyJobID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string AddressTown { get; set; }
        public string AddressCounty { get; set; }
        public string AddressPostCode { get; set; }
        /// <summary>
        /// ListedBy and SoldBy are nullable ints and the prices are decimal?, so sale fields can
        /// stay null rather than zero.
        /// </summary>
        public int? ListedBy { get; set; }
        public decimal? ListingPrice { get; set; }
        public int? SoldBy { get; set; }
        public decimal? SalePrice { get; set; }
        /// <summary>
        /// ListingDate and DateListed are two separate string properties; nothing here keeps them
        /// in step.
        /// </summary>
        public string ListingDate { get; set; }
        public string SaleDate { get; set; }
        public string DateListed { get; set; }
        public int? NumberOfBedrooms { get; set; }
        public int? NumberOfBathrooms { get; set; }
        /// <summary>
        /// HouseSize and Floors are free text, not numbers, while the bedroom and bathroom counts
        /// are int?.
        /// </summary>
        public string HouseSize { get; set; }
        public bool? Garden { get; set; }
        public int? CarAccommodation { get; set; }
        public string Floors { get; set; }
    }
}

/*
 * Holds one branch record as plain auto-properties with no logic: sync columns, name and address
 * lines, contact numbers, external codes, and print and fee settings. Nullable value types mark
 * columns that may hold no value, while plain int and bool fields read 0 and false when never set.
 */
namespace Melvano.TabletV3.Models
{
    public class Branch
    {
        public int ID { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Modified and LastSyncDate are strings, not DateTime, so no format is enforced here and
        /// comparing them means parsing or comparing text.
        /// </summary>
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string Name { get; set; }
        public int? RegionID { get; set; }
        public int? SubsidiaryID { get; set; }
        public string ReapitBranchCode { get; set; }
        public string ReapitDatabase { get; set; }
        public int? ManagerUserID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string AddressTown { get; set; }
        public string AddressCounty { get; set; }
        public string AddressPostCode { get; set; }
        public string Email { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Fax { get; set; }
        public int? PrinterID { get; set; }
        public string RightMoveBranchID { get; set; }
        public int AuditFrequency { get; set; }
        public string VLiveOfficeCode { get; set; }
        public string VLiveInstructionSource { get; set; }
        public string TM1Code { get; set; }
        public int? PrintVolume { get; set; }
        public bool UseRegionPrintVolume { get; set; }
        /// <summary>
        /// MinimumFee and PrintVolume each sit beside a UseRegion flag; the class stores both sides
        /// and never picks between them.
        /// </summary>
        public decimal? MinimumFee { get; set; }
        public bool UseRegionMinimumFee { get; set; }
        public int? EPCID { get; set; }
        public int? MoveMachineID { get; set; }
    }
}

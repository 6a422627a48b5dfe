/*
 * Maps a property job row to a flat class with one property per column, for use with sqlite-net
 * through the Table attribute. Every value is a string except a set of bool flags. IDs, counts,
 * prices, fees, percentages and dates therefore come back as text, and callers must parse them.
 * The class has no methods, so it does no validation or conversion. Yes/no answers appear both as
 * strings (names ending in YesNo) and as bools, and each kind must be checked in its own way.
 */
using Melvano.TabletV3.Data;
using SQLite;

namespace Melvano.TabletV3.Models
{
    /// <summary>
    /// sqlite-net reads and writes the "PropertyJob" table with this type and matches columns to
    /// properties by name. On a query, result columns with no matching property are skipped, and a
    /// property with no matching column keeps its default value.
    /// </summary>
    [Table("PropertyJob")]
    public class PropertyJobVM
    {
        /// <summary>
        /// IDs are strings here, unlike the int IDs in AttachmentVM and TabletPage. Equality is
        /// therefore text equality, so "007" and "7" do not match.
        /// </summary>
        public string ID { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Timestamps are text. Sorting them as strings gives date order only when every value uses
        /// one fixed-width format that starts with the largest unit.
        /// </summary>
        public string Modified { get; set; }
        public string ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; } 
        public string AssignedUserID { get; set; }
        public string SyncedUserID { get; set; }
        public string CreatedUserID { get; set; } 
        /// <summary>
        /// The job, property and brand links are also text, and nothing in this class checks them
        /// against another table.
        /// </summary>
        public string JobID { get; set; }
        public string PropertyID { get; set; }
        public string BrandID { get; set; }
        public string PropertyType { get; set; }
        public string YearOfBuild { get; set; }
        /// <summary>
        /// Room counts are strings, so "3" must be parsed. int.TryParse returns false, rather than
        /// throwing, on null, empty or non-numeric text.
        /// </summary>
        public string BedroomCount { get; set; }
        public string EnSuiteCount { get; set; }
        public string BathroomCount { get; set; }
        public string ReceptionCount { get; set; }
        public string OtherRoomCount { get; set; }
        public string GardenExterior { get; set; }
        public string VendorsFavouritePoints { get; set; }
        public string TimescaleEarliest { get; set; }
        public string TimescaleLatest { get; set; }
        /// <summary>
        /// Fields ending in YesNo are strings, not bools, so their values are compared as text. The
        /// bool properties further down hold true or false directly.
        /// </summary>
        public string PurchasePropertyFoundYesNo { get; set; }
        public string PurchasePropertyFoundWhichAgent { get; set; }
        public string MailingListYesNo { get; set; }
        /// <summary>
        /// Price bounds are text, so comparing them as strings misleads: "95000" sorts after
        /// "900000" because the first '9's tie and '5' is greater than '0'.
        /// </summary>
        public string MoveToPriceRangeLow { get; set; }
        public string MoveToPriceRangeHigh { get; set; }
        public string MoveToType { get; set; }
        public string ReferToBranch { get; set; }
        public string OnMarketYesNo { get; set; }
        public string HowLongOnMarketWeeks { get; set; }
        public string OnMarketWithAgent { get; set; }
        public string OnMarketCurrentPrice { get; set; }
        public string OnMarketAnyInterest { get; set; }
        public string EvaluatedRecentlyYesNo { get; set; }
        public string EvaluatedAgent { get; set; }
        public string EvaluatedPrice { get; set; }
        public string PropertyOnMarketDuringVisit { get; set; }
        public string SellersPriceRangeHigh { get; set; }
        public string SellersPriceRangeLow { get; set; }
        public string MortageYesNo { get; set; }
        public string ReasonForContact { get; set; }
        public string PurchaseDateMonthYear { get; set; }
        public string ListedYesNo { get; set; }
        public string ListedGrade { get; set; }
        public string CouncilTaxBand { get; set; }
        public string CouncilTax { get; set; }
        public string CarAccomodation { get; set; }
        public string FloodingYesNo { get; set; }
        public string FloodingDetails { get; set; }
        public string CentralHeatingYesNo { get; set; }
        public string CentralHeatingType { get; set; }
        public string CentralHeatingTypeOther { get; set; }
        public string CentralHeatingServiceMonth { get; set; }
        public string ConnectedServices { get; set; }
        public string ConnectedServicesOther { get; set; }
        public string StructuralAlterationsYesNo { get; set; }
        public string StructuralAlterationsDetails { get; set; }
        public string BuildingRegulationApprovalYesNo { get; set; }
        public string PlanningPermissionYesNo { get; set; }
        public string ListedBuildingConsentYesNo { get; set; }
        public string ChangesToThePropertyDetails { get; set; }
        public string RightofAccessNeighbourYesNo { get; set; }
        public string RightofAccessNeighbourDetails { get; set; }
        /// <summary>
        /// Money amounts such as ground rent and service charge stay strings. Adding them up
        /// requires parsing each one first, and empty text will not parse.
        /// </summary>
        public string GroundRentAmount { get; set; }
        public string ServiceChargeAmount { get; set; }
        public string YearsRemainingLease { get; set; }
        public string InsurancePremiumAmount { get; set; }
        public string SharedOwnershipYesNo { get; set; }
        public string MarketingPrefix { get; set; }
        public string InitialMarketingPrice { get; set; }
        public string InitialMarketingPrice2 { get; set; }
        public string MarketingDescription { get; set; }
        /// <summary>
        /// The ten key features are separate columns, so code that handles all of them must name
        /// each of KeyFeature1 to KeyFeature10.
        /// </summary>
        public string KeyFeature1 { get; set; }
        public string KeyFeature2 { get; set; }
        public string KeyFeature3 { get; set; }
        public string KeyFeature4 { get; set; }
        public string KeyFeature5 { get; set; }
        public string KeyFeature6 { get; set; }
        public string KeyFeature7 { get; set; }
        public string KeyFeature8 { get; set; }
        public string KeyFeature9 { get; set; }
        public string KeyFeature10 { get; set; }
        public string MarketingPackages { get; set; }
        public string MarketingElements { get; set; }
        public string TotalEMPCharges { get; set; }
        public string PaymentDetailsTakenYesNo { get; set; }
        public string CTCCode { get; set; }
        /// <summary>
        /// The AgencyType constants class holds "sole-agency" and "multiple-agency". Inside this
        /// class the bare name AgencyType finds this property first, so reaching the constants
        /// needs a qualified name such as Models.AgencyType.
        /// </summary>
        public string AgencyType { get; set; }
        public string AgencyPeriodWeeks { get; set; }
        /// <summary>
        /// CommissionFeeType is text and can be compared with the FeeType constants "fixed-fee" and
        /// "percentage-fee". The FixedFee and PercentageFee properties below are separate columns
        /// that only share the names of those constants.
        /// </summary>
        public string CommissionFeeType { get; set; }
        public string FixedFee { get; set; }
        /// <summary>
        /// Each fee and its VAT are stored as separate strings; nothing here computes one from the
        /// other or works out a total.
        /// </summary>
        public string FixedFeeVAT { get; set; }
        /// <summary>
        /// Parse percentages with CultureInfo.InvariantCulture. Under a culture whose decimal
        /// separator is a comma, "1.5" may fail to parse or give a different number.
        /// </summary>
        public string PercentageFee { get; set; }
        public string PercentageFeeVAT { get; set; }
        public string PercentageFeeMinimum { get; set; }
        public string PercentageFeeMinimumVAT { get; set; }
        public string PercentageFeeInitialMarketingPrice { get; set; }
        public string AgentContactSellerWeeks { get; set; }
        public string AgentPropertyRevisitWeeks { get; set; }
        public string DeclerationEstateAgentYesNo { get; set; }
        public string DeclerationEstateAgentDetails { get; set; }
        public string InterestedPartiesYesNo { get; set; }
        public string EvaluateProspectiveBuyersYesNo { get; set; }
        public string ConsentToSharePersonalData { get; set; }
        public string NameOfFirm { get; set; }
        /// <summary>
        /// Address and contact fields are free text, and this class sets no format rules for them.
        /// </summary>
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string AddressTown { get; set; }
        public string AddressCounty { get; set; }
        public string AddressPostCode { get; set; }
        public string MobilePhone { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string PropertyTenure { get; set; }
        public string StructuralIssueYesNo { get; set; }
        public string StructuralIssueDetails { get; set; }
        public string OtherInformationYesNo { get; set; }
        public string OtherInformationDetails { get; set; }
        public string InsuranceClaimYesNo { get; set; }
        public string InsuranceClaimDetails { get; set; }
        public string LocationIssueYesNo { get; set; }
        public string LocationIssueDetails { get; set; }
        public string CurrentLegalDisputeYesNo { get; set; }
        public string CurrentLegalDisputeDetails { get; set; }
        /// <summary>
        /// Dates such as ElectricalWiringLastChecked are strings like every other date here, so
        /// whoever reads them has to parse them.
        /// </summary>
        public string ElectricalWiringLastChecked { get; set; }
        public string GovernmentFundedYesNo { get; set; } 
        public string GovernmentFundedDetails { get; set; }
        public string BuildingRegulationApprovalDetails { get; set; }
        public string PlanningPermissionDetails { get; set; }
        public string ListedBuildingConsentDetails { get; set; }
        public string FinishedBuildSignedOffYesNo { get; set; }
        public string FinishedBuildSignedOffDetails { get; set; }
        public string PropertyDoubleGlazedYesNo { get; set; }
        public string PropertyDoubleGlazedDetails { get; set; }
        public string TreatmentsOrPreventativeYesNo { get; set; }
        public string TreatmentsOrPreventativeDetails { get; set; }
        public string FlyingFreeholdYesNo { get; set; }
        public string FlyingFreeholdDetails { get; set; }
        public string RightOfWayYesNo { get; set; }
        public string RightOfWayDetails { get; set; }
        public string ManagementCompanyName { get; set; }
        public string ManagementCompanyAddress { get; set; }
        public string ManagementCompanyTelephone { get; set; }
        public string ManagementCompanyEmail { get; set; }
        public string LeaseTermGranted { get; set; }
        public string SpecialConditionYesNo { get; set; }
        public string SpecialConditionDetails { get; set; }
        public string ParkingProvided { get; set; }
        public string ParkingProvidedDetails { get; set; }
        public string SharedOwnershipDetails { get; set; }
        public string MaintenanceCharge { get; set; }
        /// <summary>
        /// SketchAttachmentID is text while AttachmentVM.ID is an int, so matching the two means
        /// converting one side, for example int.Parse("42") == 42.
        /// </summary>
        public string SketchAttachmentID { get; set; }
        public string JobStatus { get; set; }
        public string LocationDescription { get; set; }
        public string NewsPaperAddText { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// This is the first of the bool columns. sqlite-net stores bools as the integers 0 and 1,
        /// and these properties cannot hold null.
        /// </summary>
        public  bool DoesThePropertyHaveCurrentEPC { get; set; }
        public string ExistingEPCValue { get; set; }
        public string PotentialEPCValue { get; set; }
        public string SellerExpectations { get; set; }
        public string PropertyDescription { get; set; }
        /// <summary>
        /// EvaluatedPrice2 is a column separate from EvaluatedPrice, and nothing here keeps the two
        /// in step.
        /// </summary>
        public string EvaluatedPrice2 { get; set; }
        public string MarketingStartDate { get; set; }
        public  bool InternetMarketing {get; set; }
		public  bool ForSaleBoard {get; set; }
		public  bool NewsPaperMarketing {get; set; }
        public string BrochureFloorPlan { get; set; }
        public string OnlineFloorPlan { get; set; }
        public string SaleType { get; set; }
        public string EPCRRN { get; set; }
        public string EPCURL { get; set; }
        public  bool ShowPriceOnMarketingMaterials {get; set; }
        public string LastStatusUpdateModifiedDate { get; set; }
        public string InitialMarketingStatement { get; set; }
        public string KeyHolderDetails { get; set; }
        public string PhotographyPackSize { get; set; }
        public string GeneralNotes { get; set; }
        public string Locations { get; set; }
        public string AudioTourURL1 { get; set; }
        public string AudioTourURL2 { get; set; }
        public string MarketingOptions { get; set; }
        public string AudioAgentOrderID { get; set; }
        public string AuditStatus { get; set; }
        public string PropertyGuide { get; set; }
        public  bool AlreadyHaveAHomeReport {get; set; }
        public string HomeReportURL { get; set; }
        public string HomeReportDate { get; set; }
        public  bool WantToOrderAHomeReport {get; set; }
        public  bool VLiveOrderSent {get; set; }
        public string VLiveID { get; set; }
        public string VLiveOrderStatus { get; set; }
        public  bool BrochureEmailSent {get; set; }
        public string AudioAgentPhotoStatusID { get; set; }
        public string AudioAgentTourStatusID { get; set; }
        public  bool LocalJob {get; set; }
        public string AuctionID { get; set; }
        public string EntryFee { get; set; }
        public string EntryFeeVAT { get; set; }
        public string PartnerAgentBrandID { get; set; }
        public string PartnerAgentBranchID { get; set; }
        public string PartnerAgent { get; set; }
        public string AuditChangesMade { get; set; }
        public string LotNumber { get; set; }
        public string SoldTo { get; set; }
        /// <summary>
        /// Price and ReservePrice are text, so checking whether a price meets the reserve needs
        /// both parsed to numbers first.
        /// </summary>
        public string Price { get; set; }
        public string ReservePrice { get; set; }
        public  bool StartMarketingImmediately {get; set; }
        public string AlternativeProvider { get; set; }
        public  bool PerformanceFee {get; set; }
        public string BoardSupplier { get; set; }
        public  bool ProfessionalPhotographyYesNo {get; set; }
        public string Photographer { get; set; }
        public  bool PhotoAdjustmentsYesNo {get; set; }
        public  bool SendVendorPack {get; set; }
        public  bool OrderMorePrintedBrochuresOnNextSync {get; set; }
        public string BrochuresEmailSentDate { get; set; }
        public  bool EPCExempt {get; set; }
        public string EPCExemptReason { get; set; }
        public string OtherAgent { get; set; }
        public string OtherAgentPercentageFee { get; set; }
        public string AgentPercentageFee { get; set; }
        public string VendorCommunication { get; set; }
        public string VendorCommunicationSent { get; set; }
        /// <summary>
        /// PaymentMethod is a string. The PaymentType constants "Cash", "Cheque",
        /// "OnlinePaymentNow" and "OnlinePaymentEmailLink" match it only with exact case under
        /// ordinary string equality.
        /// </summary>
        public string PaymentMethod { get; set; }
        public string AmountPaid { get; set; }
        /// <summary>
        /// Paid is a bool while AmountPaid is text, so the types allow Paid to be true with any
        /// AmountPaid, including an empty one.
        /// </summary>
        public  bool Paid {get; set; }
        public  bool AssistEMP {get; set; }
        public  bool AssistAgencyFee {get; set; }
        public string TMSecureID { get; set; }
        public string EPCOrderedDate { get; set; }
        public string EPCWarningShowedDate { get; set; }
        public string SendEmailForAssistChange { get; set; }
        public string OwnerIsCWEmployee { get; set; }
        public string OwnerIsCWEmployeeDetails { get; set; }
        public string OwnerIsCWRelative { get; set; }
        public string OwnerIsCWRelativeDetails { get; set; }
        public string SoldWithTenant { get; set; }
        public string SoldWithTenantDetails { get; set; }
        public string ChainFree { get; set; }
        /// <summary>
        /// AMLStatus is paired with the user ID of its last change, and setting one does not update
        /// the other.
        /// </summary>
        public string AMLStatus { get; set; }
        public string AMLStatusModifiedUserID { get; set; }
        public  bool BoardOrderSent {get; set; }
        public string SelfServiceFee { get; set; }
        public string ConsentFor3rdPartyToUseYourEmailOrSMS { get; set; }
        public string Proposition { get; set; }
        public string NameOfLender { get; set; }
        public string BranchID { get; set; }
        public string SoldAsPartExchange { get; set; }
        public string LegalOwner { get; set; }
        public string DateClosing { get; set; }
        /// <summary>
        /// SortOrder is a string; if it is stored as text, ORDER BY puts "10" before "2".
        /// AttachmentVM and TabletPage keep SortOrder as an int.
        /// </summary>
        public string SortOrder { get; set; }
        /// <summary>
        /// The Internet variants are columns separate from InitialMarketingStatement,
        /// MarketingDescription and LocationDescription, so changing one leaves its counterpart
        /// unchanged.
        /// </summary>
        public string InternetInitialMarketingStatement { get; set; }
        public string InternetMarketingDescription { get; set; }
        public string InternetLocationDescription { get; set; }
    }
}

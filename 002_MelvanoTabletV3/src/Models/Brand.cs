/*
 * Holds one brand record as plain properties: name, three colour strings, website, country,
 * marketing text and style, plus floor plan and agency period settings.
 */
namespace Melvano.TabletV3.Models
{
    public class Brand
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The colour fields are free text, and no colour format is checked here.
        /// </summary>
        public string PrimaryBrandColour { get; set; }
        public string SecondaryBrandColour { get; set; }
        public string ThirdBrandColour { get; set; }
        public int? ManagerUserID { get; set; }
        public string WebsiteURL { get; set; }
        public string Country { get; set; }
        public string MarketingText { get; set; }
        public string BrandStyle { get; set; }
        /// <summary>
        /// FloorPlanWidth and FloorPlanHeight are nullable ints with no unit or range set here.
        /// </summary>
        public int? FloorPlanWidth { get; set; }
        public int? FloorPlanHeight { get; set; }
        /// <summary>
        /// AllowPortalAccess is bool?, so null stays distinct from false until a reader chooses a
        /// default.
        /// </summary>
        public bool? AllowPortalAccess { get; set; }
        public int? InitialSelfServiceAgencyDefaultPeriod { get; set; }
        public int? InitialFullServiceAgencyDefaultPeriod { get; set; }
    }
}

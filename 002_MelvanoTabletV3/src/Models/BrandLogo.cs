/*
 * Records that a brand has a logo, holding its BrandID and FileExtension string; the image data
 * itself is not a field here.
 */
namespace Melvano.TabletV3.Models
{
    public class BrandLogo
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public int BrandID { get; set; }
        public string FileExtension { get; set; }
    }
}

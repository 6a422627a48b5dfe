/*
 * Holds one terms line: its text, whether it is required, and an int AppliesTo.
 */
namespace Melvano.TabletV3.Models
{
    public class TermsAndConditionListVM
    {
        //Fields
        public string Description { get; set; }
        public bool IsRequired { get; set; }
        public int AppliesTo { get; set; }
    }
}

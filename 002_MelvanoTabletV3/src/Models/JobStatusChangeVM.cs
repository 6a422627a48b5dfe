/*
 * Carries one job status step: the current field ID and value, plus the next field ID and value.
 */
namespace Melvano.TabletV3.Models
{
    public class JobStatusChangeVM
    {
        //Fields
        public int ID { get; set; }
        public string Value { get; set; }
        public int CurrentCYRODEXFieldID { get; set; }
        public int NextCYRODEXFieldID { get; set; }
        public string NextValue { get; set; }
    }
}

/*
 * Reports sync progress as ProgressCurrent of ProgressTotal within Stage of StageTotal, for
 * example item 3 of 10 in stage 2 of 4. It also carries the status, failure reason, start date,
 * company code and the same changed-ID structures as PropertyJobSyncResponse.
 */
using System.Collections.Generic;

namespace Melvano.TabletV3.Models
{
    public class ProfileSyncStatus : Data.ModelMethods
    {
        //Properties
        public string Identifier { get; set; }
        public string CurrentStatus { get; set; }
        public string FailureReason { get; set; }
        public int ProgressCurrent { get; set; }
        public int ProgressTotal { get; set; }
        public int Stage { get; set; }
        public int StageTotal { get; set; }
        public string Flag { get; set; }
        public string StartDate { get; set; }
        public Dictionary<string,Dictionary<string,string>> UpdatedIDs { get; set; }
        public List<PropertyJobItemIDs> PropertyJobItemIDs { get; set; }

        public string CompanyCode { get; set; }
    }
}

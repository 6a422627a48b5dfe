/*
 * Uploads locally changed property jobs from one SQLite database to the sync server. Callers
 * construct it, call SyncPrepare to read the last sync timestamp and the server time, then call
 * SyncStart. SyncStart gathers every job with new or changed rows on a background task and posts
 * them as JSON one at a time, each with its Property, Appointment and PropertyJobNote rows. Each
 * successful post starts the next. Every step reports through one shared ProfileSyncStatus object.
 */
using Melvano.TabletV3.Data;
using Melvano.TabletV3.Models;
using Melvano.TabletV3.Utilities;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Melvano.TabletV3.Shared
{
    public class SyncSource
    {
        /// <summary>
        /// Read once at type initialisation from the MELVANO_SYNC_API environment variable, or else
        /// from a fixed fallback; endpoint paths are appended to it.
        /// </summary>
        public static readonly String MelvanoAPI = Environment.GetEnvironmentVariable("MELVANO_SYNC_API") ?? "https://sync.example/";
        private readonly SQLManager Manager;
        private readonly WebClient Client;

        /// <summary>
        /// Set by SyncPrepare, and null when LastSyncTable has no matching row; it is sent with
        /// every upload request.
        /// </summary>
        public String LastSyncDate { get; set; }
        public String ServerDate { get; private set; }

        public int UserID { get; private set; }
        public String CompanyCode { get; private set; }
        public String LocalDatabase { get; private set; }

        /// <summary>
        /// Set only at the end of SyncPrepare, after both reads succeed; SyncStart does nothing
        /// while it is false.
        /// </summary>
        public bool SyncReady { get; private set; }
        public bool SyncInProgress { get; private set; }

        /// <summary>
        /// The same mutable instance is passed to every progress report, so later stages overwrite
        /// the fields of earlier ones.
        /// </summary>
        public ProfileSyncStatus SyncStatus { get; private set; }

        public int SyncUpIndex { get; private set; }
        public List<PropertyJob> SyncUpItems { get; private set; }

        public SyncSource(String SelectedDatabase, int SystemUserID, String UserCompanyCode)
        {
            this.SyncInProgress = false;
            this.SyncReady = false;

            // The file name is joined onto the app data directory with a forward slash, and
            // SQLManager is given the full path.
            this.LocalDatabase = FileSystem.AppDataDirectory + "/" + SelectedDatabase;
            Manager = new SQLManager(LocalDatabase);

            this.UserID = SystemUserID;
            this.CompanyCode = UserCompanyCode;
            this.SyncStatus = new ProfileSyncStatus();

            this.SyncUpIndex = 0;

            // Clearing the default proxy affects every WebRequest in the process that has no proxy
            // of its own; this client's proxy is cleared as well.
            WebRequest.DefaultWebProxy = null;
            Client = new WebClient();
            Client.Proxy = null;
        }

        /// <summary>
        /// Must run before SyncStart. It makes a blocking HTTP call, so a download or date-parse
        /// exception escapes from here and SyncReady stays false.
        /// </summary>
        public void SyncPrepare()
        {
            LastSyncDate = GetLastSyncDate("PropertyJob");
            ServerDate = GetServerDate();
            SyncReady = true;

            SyncStatus.Stage = 1;
            SyncStatus.StageTotal = 11;
            SyncStatus.CurrentStatus = "Preparing for Record Sync";
            SyncStatus.ProgressCurrent = 0;
            SyncStatus.ProgressTotal = 0;
            SyncStatus.Flag = "SYNC";
            // Reported on the caller's thread, unlike the upload-progress reports, which are
            // posted to the main thread.
            HybridApp.Instance.UISyncProgress(SyncStatus);
        }

        /// <summary>
        /// This is async void, so callers get nothing to await. The body runs on a thread-pool
        /// thread, which is why UI updates inside it go through BeginInvokeOnMainThread.
        /// </summary>
        public async void SyncStart()
        {
            await Task.Run(() =>
            {
                if (SyncReady)
                {
                    SyncStatus.Stage = 2;
                    SyncStatus.StageTotal = 11;
                    SyncStatus.CurrentStatus = "Initializing Updated Data Upload";
                    SyncStatus.ProgressCurrent = 0;
                    SyncStatus.ProgressTotal = 0;
                    SyncStatus.Flag = "SYNC";

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HybridApp.Instance.UISyncProgress(SyncStatus);
                    });

                    /* Start the SyncUp Sequence */
                    SyncUp();
                }
            });
        }

        /// <summary>
        /// Replaces SyncUpItems and resets the index before starting the chain. With zero jobs,
        /// ProgressTotal becomes 0 and nothing more is reported.
        /// </summary>
        private void SyncUp()
        {
            /* Fetch a collection of PropertyJob that need to be updated */
            List<PropertyJob> syncitems = GetPropertyJobsForSync();
            SyncUpIndex = 0;
            SyncUpItems = syncitems;

            SyncStatus.ProgressTotal = syncitems.Count;

            if (syncitems.Count > 0)
            {
                SyncDataModelUp(syncitems[SyncUpIndex]);
            }
        }

        /// <summary>
        /// Uploads one job and, only on success, the next, so jobs go up strictly in list order.
        /// For 3 items: 0 &lt; 2 moves to 1, 1 &lt; 2 moves to 2, and 2 &lt; 2 stops.
        /// </summary>
        private async void SyncDataModelUp(PropertyJob propJob)
        {
            var DeviceID = MelvanoApp.Instance.Device.DeviceID;

            ProfileSyncRequest reqObject = new ProfileSyncRequest();
            reqObject.UserID = this.UserID;
            reqObject.Username = "";
            reqObject.Password = "";
            reqObject.DeviceID = DeviceID;
            reqObject.DeviceTimestamp = DateTime.UtcNow.Ticks.ToString();
            reqObject.PropertyJob = propJob;
            reqObject.LastSyncDate = LastSyncDate;
            reqObject.CompanyCode = this.CompanyCode;
            // Params is reused. It is first bound to PropertyID for the Property lookup, which
            // yields null if that row is missing, then cleared and rebound to the job's own ID.
            Dictionary<string, object> Params = new Dictionary<string, object>() { { ":ID", propJob.PropertyID } };

            reqObject.Property = GetSingleResult<Property>(" WHERE ID=:ID ", Params);
            Params.Clear();
            Params.Add(":ID", propJob.ID);
            // AND binds tighter than OR, so a row matches if it belongs to the job and is either
            // newer than its own LastSyncDate column or has a negative ID. When no rows match,
            // GetResults returns null, not an empty array.
            reqObject.Appointments = GetResults<Appointment>(" WHERE Modified > LastSyncDate AND PropertyJobID = :ID OR (ID < 0 AND PropertyJobID = :ID) ", Params);
            reqObject.PropertyJobNote = GetResults<PropertyJobNote>(" WHERE Modified > LastSyncDate AND PropertyJobID = :ID OR (ID < 0 AND PropertyJobID = :ID) ", Params);

            String ResponseString;
            try
            {
                ResponseString = WebAPIManager.Request(MelvanoAPI + "/Sync/UploadPropertyJob", reqObject.ToJSON(), "POST", "application/json");
            }
            catch (Exception ex)
            {
                /* The upload failed: the sync stops here and the page is told why */
                SyncStatus.FailureReason = ex.Message;
                // ProgressCurrent is not advanced here, so the count shown is the number of jobs
                // uploaded before the failure.
                HybridApp.Instance.UISyncProgress(SyncStatus);
                return;
            }

            // The count is cumulative over the pass; with 10 jobs, the third success reports
            // "Uploaded 3/10 Records for [PropertyJob]".
            SyncStatus.ProgressCurrent = SyncStatus.ProgressCurrent + 1;

            SyncStatus.CurrentStatus = "Uploaded " + SyncStatus.ProgressCurrent + "/" + SyncStatus.ProgressTotal + " Records for [PropertyJob]";
            Device.BeginInvokeOnMainThread(() =>
            {
                HybridApp.Instance.UISyncProgress(SyncStatus);
            });


            if (SyncUpIndex < SyncUpItems.Count - 1)
            {
                /* Proceed with next record for Sync */
                SyncUpIndex++;
                SyncDataModelUp(SyncUpItems[SyncUpIndex]);
            }
        }




        // Generic SQLite query to return a single record 
        private T GetSingleResult<T>(String Query, Dictionary<String, Object> Parameters) where T : new()
        {
            T responseObj = default(T);

            // The class name is used as the table name, and Query is placed between it and LIMIT
            // 1, so Query must be a complete clause such as a WHERE. With no row, the result is
            // default(T), which is null for a class.
            String TableName = typeof(T).Name;

            List<T> result = Manager.ExecuteQuery<T>("SELECT * FROM " + TableName + " " + Query + " LIMIT 1 ", Parameters);

            if (result.Count > 0)
            {
                responseObj = result[0];
            }
            else
            {
                responseObj = default(T);
            }

            return responseObj;
        }

        /// <summary>
        /// Uses the same table-name rule as GetSingleResult but without a limit. It returns all
        /// rows as an array, or null when nothing matches.
        /// </summary>
        private T[] GetResults<T>(String Query, Dictionary<String, Object> Parameters) where T : new()
        {
            T[] responseObj = null;

            String TableName = typeof(T).Name;

            List<T> result = Manager.ExecuteQuery<T>("SELECT * FROM " + TableName + " " + Query + " ", Parameters);

            if (result.Count > 0)
            {
                responseObj = result.ToArray();
            }


            return responseObj;
        }

        private void SyncReferenceUp()
        {
        }

        private void SyncDown()
        {
        }

        private void SyncReferenceDown()
        {
        }

        /* Fetch Timestamp for last successful sync operation for specific Table */
        private String GetLastSyncDate(String TableName)
        {
            String SyncTimestamp = null;

            // Only rows with Status 0 count; without ORDER BY, LIMIT 1 keeps whichever row SQLite
            // returns first.
            Dictionary<string, object> Params = new Dictionary<string, object>() { { ":TableName", TableName }, { ":Status", 0 } };
            var records = Manager.ExecuteQuery<LastSyncTable>("SELECT * FROM LastSyncTable WHERE TableName = :TableName AND Status = :Status LIMIT 1", Params);

            if (records.Count > 0)
            {
                // T and Z are literal characters in this format, and ToString does no time-zone
                // conversion of the parsed value.
                SyncTimestamp = DateTime.Parse((records[0].LastSyncDate)).ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            }

            return SyncTimestamp;
        }

        /* Fetch web server datetime */
        private String GetServerDate()
        {
            String ServerDateTime = null;

            // DownloadString blocks, and on failure its exception propagates out of SyncPrepare.
            ServerDateTime = Client.DownloadString(MelvanoAPI + "/api/AppCenter/GetServerDateTime");

            return ServerDateTime;
        }
        /* Fetch a collection of PropertyJob that need to be updated */
        private List<PropertyJob> GetPropertyJobsForSync()
        {
            // Selects each job whose own row, or any related row, has a negative ID or is newer
            // than that row's own LastSyncDate column. SellerDocument and marketing-element rows
            // are reached through Seller and PropertyJobMarketingPackage, and SellerOrganisation
            // rows count only when their ID is negative. The inner join drops jobs that have no
            // Property row.
            String query = "SELECT pj.* " +
                      "FROM PropertyJob pj " +
                      "INNER JOIN Property p2 ON p2.ID = pj.PropertyID " +
                      "where (exists(select ID from Property where ID=pj.PropertyID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from Appointment where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from Seller where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select sd.ID from SellerDocument sd inner join Seller s on sd.SellerID = s.ID where s.PropertyJobID = pj.ID and (sd.ID < 0 OR sd.Modified > sd.LastSyncDate)) " +
                      "or exists(select ID from RoomDescription where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from PropertyJobMarketingPackage where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select pjme.ID from PropertyJobMarketingElement pjme inner join PropertyJobMarketingPackage pjmp on pjme.PropertyJobMarketingPackageID=pjmp.ID where pjmp.PropertyJobID=pj.ID and (pjme.ID < 0 OR pjme.Modified > pjme.LastSyncDate)) " +
                      "or exists(select ID from InterestedParties where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from VendorPackRecipient where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from PropertyJobPayment where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from PropertyJobAudioAgentOrder where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from PropertyJobSellerOrganisation where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select so.ID from SellerOrganisation so inner join PropertyJobSellerOrganisation pjso on so.ID=pjso.SellerOrganisationID where pjso.PropertyJobID = pj.ID and (so.ID < 0)) " +
                      "or exists(select ID from PropertyJobMoveMachine where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from PropertyJobNote where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from PresenterInfo where PropertyJobID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or exists(select ID from Attachment where SourceTableID=pj.ID and (ID < 0 OR Modified > LastSyncDate)) " +
                      "or (pj.ID < 0 OR pj.Modified > pj.LastSyncDate)) " +
                      "and ((pj.LocalJob = 1) " +
                      "or (pj.LocalJob = 0 and pj.Status = 0)) " +
                      "order by pj.LocalJob DESC, pj.status DESC";

            // Jobs with LocalJob = 1 are always eligible, and others only with Status 0. Higher
            // LocalJob comes first, then higher Status.
            List<PropertyJob> pjobs = Manager.ExecuteQuery<PropertyJob>(query, new Dictionary<string, object>() { });

            return pjobs;
        }

    }
}

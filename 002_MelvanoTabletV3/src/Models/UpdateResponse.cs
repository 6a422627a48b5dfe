/*
 * Shapes the reply to an update check. It carries the IDs and names of the app, environment and
 * platform, a VersionBehindCount, a list of recent versions and the latest version. It also echoes
 * the DeviceInfo, AppInfo and original UpdateRequest.
 */
using Melvano.TabletV3.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Melvano.TabletV3.Models
{
    public class UpdateResponse
    {
        //Properties
        public int AppID { get; set; }
        public int EnvironmentID { get; set; }
        public int PlatformID { get; set; }
        public string AppName { get; set; }
        public string EnvironmentName { get; set; }
        public string PlatformName { get; set; }
        public int VersionBehindCount { get; set; }
        public List<VersionInfo> VersionsTop10 { get; set; }
        public VersionInfo LatestVersion { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
        public AppInfo AppInfo { get; set; }
        public UpdateRequest RequestInfo { get; set; }
    }

    public class VersionInfo
    {
        public int VersionID { get; set; }
        public int AppID { get; set; }
        public int EnvironmentID { get; set; }
        public int PlatformID { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// JsonIgnore makes Newtonsoft skip this field in both directions, so it is null after
        /// deserialization until code fills it from Version. For example, Version.Parse("2.9.5")
        /// gives 2, 9 and 5, which compare as numbers, so 2.10.0 ranks above 2.9.5, whereas a
        /// string comparison would rank it below.
        /// </summary>
        [JsonIgnore]
        public System.Version VersionObject { get; set; }
        public string VersionStatus { get; set; }
        public bool MustUpdate { get; set; }
        public string VersionFilename { get; set; }
        public string DestinationPath { get; set; }
        public string DownloadURL { get; set; }
        public string InstallURL { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The dates are nullable, so a missing value deserializes to null instead of
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}

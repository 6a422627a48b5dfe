/*
 * Builds a version-check request from the app ID, environment, platform and current version
 * string, plus nested DeviceInfo and AppInfo objects that UpdateResponse reuses.
 */
using Melvano.TabletV3.Data;

namespace Melvano.TabletV3.Models
{
    public class UpdateRequest
    {
        //Properties
        public int CurrentAppID { get; set; }
        public string CurrentEnvironment { get; set; }
        public string CurrentPlatform { get; set; }
        /// <summary>
        /// The version travels as a string; VersionInfo in UpdateResponse adds a System.Version
        /// field for comparing versions.
        /// </summary>
        public string CurrentVersion { get; set; }
        public DeviceInfo CurrentDeviceInfo { get; set; }
        public AppInfo CurrentAppInfo { get; set; }

    }

    public class DeviceInfo
    {
        public string IPAddress { get; set; }
        public string DeviceBrand { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceOS { get; set; }

    }

    public class AppInfo
    {
        public int ID { get; set; }
        public string Name { get; set; } 
        public string Description { get; set; } 

    }
}

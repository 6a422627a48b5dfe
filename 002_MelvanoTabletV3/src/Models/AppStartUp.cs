using System;

namespace Melvano.TabletV3.Models
{
    /// <summary>
    /// This class will contains launch parameter
    /// </summary>
    public class AppStartUp : Data.ModelMethods
    {
        /// <summary>
        /// ID of the device. generally udid
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// Version of the app.
        /// </summary>
        public string AppVersion { get; set; }//"2.9.5"

        /// <summary>
        /// OS Name, generally Android or iOS
        /// </summary>
        public string Platform { get; set; }//ANDROID,iOS

        /// <summary>
        /// if the app is installed on SD card, the sdcard path
        /// </summary>
        public string InstallationPath { get; set; }

        /// <summary>
        /// Location of the app, also full physical path of the protected external storage for QS and internal data
        /// </summary>
        public string StoragePath { get; set; }

        /// <summary>
        /// Physical path to the Database directory
        /// </summary>
        public string DatabasePath { get; set; }

        public string URLPath { get; set; }
    }
}

/*
 * Holds app-wide state: the signed-in user's company code and ID, device start-up data, and
 * storage paths derived from them. Each constructor publishes itself through the static Instance,
 * so other code reads this state there. The per-user paths are rebuilt on every read from the
 * current code and ID. With the parameterless constructor the code stays null and the ID 0, so the
 * profile folder becomes Profiles/_0. Device stays null until LoadStartUpData is called.
 */
using Melvano.TabletV3.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Melvano.TabletV3
{
    /// <summary>
    /// Our Singleton (class with one instance, also known as Global Variable) That contains some Application Info
    /// This class can be accessed globally through singleton pattern
    /// ex. MelvanoApp.Instance.CurrentSystemUserID;
    /// </summary>
    public class MelvanoApp
    {

        /// <summary>
        /// Current System User ID from Core Database
        /// </summary>
        public int CurrentSystemUserID { get; private set; }

        /// <summary>
        /// Set only by the two-argument constructor; together with the user ID it names the user's
        /// profile folder.
        /// </summary>
        public string CurrentCompanyCode { get; private set; }

        /// <summary>
        /// Gets the current user database path based on the company code and user ID passed on the constructor
        /// each user has their own sql connection
        /// ex. FileSystem.AppDataDirectory/Profiles/CompanyCode_Userid/Melvano_User.db
        /// </summary>
        public string UserDatabasePath
        {
            get
            {
                // For company ABC and user 7 this gives
                // AppDataDirectory/Profiles/ABC_7/Melvano_User.db.
                return FileSystem.AppDataDirectory + $"/Profiles/{ CurrentCompanyCode }_{CurrentSystemUserID}/Melvano_User.db";
            }
        }

        /// <summary>
        /// Gets the current user directory/folder path based on the company code and user ID passed on the constructor
        /// each user should have their own directory
        /// ex. FileSystem.AppDataDirectory/Profiles/CompanyCode_Userid
        /// </summary>
        private string UserFilePath
        {
            get
            {
                // Same string as the database path without the file name, so the database always
                // sits directly in this folder.
                return FileSystem.AppDataDirectory + $"/Profiles/{ CurrentCompanyCode }_{CurrentSystemUserID}";
            }
        }

        /// <summary>
        /// Gets the File system path of each platform 
        /// </summary>
        public string AppDataFilePath { get { return FileSystem.AppDataDirectory.Replace("\\", "/"); } }

        /// <summary>
        /// Gets The App folder Path or installation path
        /// </summary>
        public string AppInstallationPath { get { return DependencyService.Get<IBaseUrl>().Get().Replace("\\", "/"); } }

        /// <summary>
        /// Gets the temporary path of each platform
        /// </summary>
        public string AppTempPath { get { return FileSystem.CacheDirectory; } }

        /// <summary>
        /// Gets the our app singleton instance
        /// ex. MelvanoApp.Instance.CurrentSystemUserID
        /// </summary>
        public static MelvanoApp Instance { get; private set; }

        /// <summary>
        /// Gets the device start up data
        /// </summary>
        public AppStartUp Device { get; private set; }

        /// <summary>
        /// Overwrites Instance, so creating a second MelvanoApp replaces the object the rest of
        /// the app sees.
        /// </summary>
        public MelvanoApp(int UserID,string CompanyCode)
        {
            Instance = this;
            CurrentSystemUserID = UserID;
            CurrentCompanyCode = CompanyCode;
        }

        public MelvanoApp()
        {
            Instance = this;
        }

        public void CopyReportFiles()
        {
            
        }

        /// <summary>
        /// Load Device Start Up Data
        /// </summary>
        /// <param name="startUpData"></param>
        public void LoadStartUpData(AppStartUp startUpData)
        {
            // Replaces any earlier start-up data; passing null clears Device.
            Device = startUpData;
        }

        public async void Synchronize()
        {

        }

    }
}

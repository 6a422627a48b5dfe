/*
 * Gives the device a lasting identifier: the first call writes a new GUID to UUID.txt in local app
 * data, and later calls return that file's text, so the value holds across launches until local
 * data is removed.
 */
using System;
using System.IO;
using Windows.Storage;

[assembly: Xamarin.Forms.Dependency(typeof(Melvano.XamarinTablet.UWP.DeviceInfo))]
namespace Melvano.XamarinTablet.UWP
{
    public class DeviceInfo : Melvano.TabletV3.IDeviceInfo
    {
        public string UUID()
        {
            string path = Windows.Storage.ApplicationData.Current.LocalFolder.Path + "/UUID.txt";
            string content = "";

            if (File.Exists(path))
            {
                content = File.ReadAllText(path);
            }
            else
            {
                content = Guid.NewGuid().ToString();
                File.WriteAllText(path, content);
            }
            return content;
        }
    }
}

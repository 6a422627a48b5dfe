/*
 * Launches the sketch executable on one drawing file and waits for it to exit. Before launch, Run
 * grants the current user full control of the file, turns its folder into the Windows short-path
 * form, and adds a key read from a native helper's device id to the arguments. Failures are
 * printed and appended to a daily error log in workingDir.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace MelvanoTrestle
{
    public class QuickSketch
    {

        /// <summary>
        /// Native export that returns a pointer to an ANSI string, which GetQuicksketchLicenseKey
        /// reads.
        /// </summary>
        [DllImport(@"MelvanoDomain\QSHelper.dll")]
        public static extern IntPtr GetDeviceId();

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern uint GetShortPathName(string lpszLongPath, [Out] char[] lpszShortPath, int cchBuffer);


        public void Run(string path, string screenSize, string icad, string workingDir)
        {

            try
            {
                Process process = new Process();

                // Configure the process using the StartInfo properties.
                process.StartInfo.WorkingDirectory = @"C:\Program Files (x86)\RalteVan\MelvanoQuickSketch";
                process.StartInfo.FileName = "LPSSketch.exe";

                FileInfo MyFile = new FileInfo(icad);
                FileSecurity fileSecurity = MyFile.GetAccessControl();
                SecurityIdentifier user = WindowsIdentity.GetCurrent().User;
                // The rule is added to the file's existing access list rather than replacing it.
                fileSecurity.AddAccessRule(new FileSystemAccessRule(user, FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
                MyFile.SetAccessControl(fileSecurity);

                // Only the folder is shortened; the file name keeps its long form, and the whole
                // path is quoted in the arguments.
                string ss = ShortFileName(Path.GetDirectoryName(icad)) + @"\" + Path.GetFileName(icad);
                process.StartInfo.Arguments = "-d3000x1500 -Q"+GetQuicksketchLicenseKey()+" -sxjid5000x2500 \"" + ss+ "\"";


                process.Start();


                process.WaitForExit();
                process.Dispose();


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                StreamWriter streamWriter = new StreamWriter(workingDir + "\\Error" + "__" + DateTime.Today.ToString("MMddyyyy") + ".log", append: true, Encoding.UTF8);
                streamWriter.WriteLine(ex.Message);
                streamWriter.WriteLine(ex.StackTrace);
                streamWriter.Close();

            }
        }


        public static string GetQuicksketchLicenseKey()
        {
            IntPtr device_id_ptr = GetDeviceId();
            string device_id_str = Marshal.PtrToStringAnsi(device_id_ptr);
            Marshal.Release(device_id_ptr);

            return device_id_str;
        }


        /// <summary>
        /// GetShortPathName returns the copied length without the terminator, which trims the
        /// 1024-char buffer. A return of 0 (failure) gives an empty string, and a result above 1024
        /// means the buffer was too small, so Substring throws.
        /// </summary>
        private string ShortFileName(string long_name)
        {
            char[] shortPath = new char[1024];
            uint result = GetShortPathName(@long_name, shortPath, shortPath.Length);
            string shortPathName = new string(shortPath);
            return shortPathName.Substring(0, (int)result);
        }

        private string LongFileName(string short_name)
        {
            var fileInfo = new FileInfo(@short_name);
            return fileInfo.FullName;
        }
    }
}

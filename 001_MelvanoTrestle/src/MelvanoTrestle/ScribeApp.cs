/*
 * Launches the sketch executable hidden, with quoted command-line flags, and waits for it, in four
 * variants that differ in the flags passed and how long they wait. Each variant first sets
 * ScribeTempLogPath to a Logs folder under output and creates it; WriteLog appends daily activity
 * lines there. That step runs before the try, so its exceptions reach the caller, while later
 * failures are shown on the shared LoadProgress form.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace MelvanoTrestle
{
    public class ScribeApp
    {
        /// <summary>
        /// Set by every launch method at its start; WriteLog builds its file path from it.
        /// </summary>
        private string ScribeTempLogPath = "";
        public void Run(string output, string userID, string username, string password, string accessToken, string action, string sketchName, string profileID, string sketchMeta)
        {
            ScribeTempLogPath = output + @"\Logs";
            if (!Directory.Exists(ScribeTempLogPath))
                Directory.CreateDirectory(ScribeTempLogPath);

            try
            {
                Process process = new Process();

                // Configure the process using the StartInfo properties.
                process.StartInfo.WorkingDirectory = @"C:\Program Files (x86)\Scribe Sketch";
                process.StartInfo.FileName = "Scribe.exe";
                // Each value goes through Quote so that spaces or quotes inside it stay within one
                // argument.
                process.StartInfo.Arguments = " -output=" + Quote(output) + " -userID=" + Quote(userID) + " -username=" + Quote(username) + " -password=" + Quote(password) + " -accessToken=" + Quote(accessToken) + " -action=" + Quote(action) + " -sketchName=" + Quote(sketchName) + " -profileID=" + Quote(profileID) + " -sketchMeta=" + Quote(sketchMeta);
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;


                process.Start();
                process.WaitForExit();
                // Returns only after the program exits plus a fixed 2000 ms pause, so the caller's
                // reply is delayed by at least that long.
                Thread.Sleep(2000);
                process.Dispose();
            }
            catch (Exception ex)
            {
                LoadProgress.Current.LogMessage(ex.Message + "\n" + ex.StackTrace);
                WriteLog(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public void RunWithoutCredentials(string output, string action, string sketchName)
        {
            ScribeTempLogPath = output + @"\Logs";
            if (!Directory.Exists(ScribeTempLogPath))
                Directory.CreateDirectory(ScribeTempLogPath);

            try
            {
                WriteLog(output);
                Process process = new Process();

                // Configure the process using the StartInfo properties.
                process.StartInfo.WorkingDirectory = @"C:\Program Files (x86)\Scribe Sketch";
                process.StartInfo.FileName = "Scribe.exe";
                // Only output, action and sketchName vary; the other flags are fixed, setting
                // sketchMeta and previewJPG to true and both areaCalc flags to false.
                process.StartInfo.Arguments = " -output=" + Quote(output)  + " -action=" + Quote(action) + " -sketchName=" + Quote(sketchName) + " -sketchMeta=true -areaCalcJPG=false -areaCalcJSON=false -previewJPG=true";
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;


                process.Start();
                
               
                WriteLog("Scribe Start");
                WriteLog(process.StartInfo.FileName + process.StartInfo.Arguments);
                process.WaitForExit();
                Thread.Sleep(2000);
                process.Dispose();
                WriteLog("Scribe Dispose");
            }
            catch (Exception ex)
            {
                LoadProgress.Current.LogMessage(ex.Message + "\n" + ex.StackTrace);
                WriteLog(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        public void SyncWithWaitForExitValue( string output, string action )
        {
            ScribeTempLogPath = output + @"\Logs";
            if (!Directory.Exists(ScribeTempLogPath))
                Directory.CreateDirectory(ScribeTempLogPath);

            try
            {
                Process process = new Process();

                // Configure the process using the StartInfo properties.
                process.StartInfo.WorkingDirectory = @"C:\Program Files (x86)\Scribe Sketch";
                process.StartInfo.FileName = "Scribe.exe";
                process.StartInfo.Arguments = " -output=" + Quote(output)  + " -action=" + Quote(action);
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;


                process.Start();
                // Waits at most 120000 ms (two minutes); if the program is still running then, the
                // method goes on, and Dispose releases the handle without stopping the program.
                process.WaitForExit(120000);
                Thread.Sleep(2000);
                process.Dispose();
            }
            catch (Exception ex)
            {
                LoadProgress.Current.LogMessage(ex.Message + "\n" + ex.StackTrace);
                WriteLog(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        // One value as one argument of the command line: in double quotes, with quotes and the
        // backslashes before them escaped
        internal static string Quote(string value)
        {
            // Each quote gets a backslash, and any backslashes right before it are doubled; for
            // example a"b\ becomes a\"b\ here. Null is treated as empty and ends up as "" after
            // wrapping.
            value = Regex.Replace(value ?? "", @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so that they don't escape the closing quote: a\"b\
            // becomes a\"b\\ and is returned as "a\"b\\".
            return "\"" + Regex.Replace(value, @"(\\+)$", "$1$1") + "\"";
        }

        private void WriteLog(string Message)
        {
            // Any write failure is swallowed, so logging cannot break a launch.
            try
            {
                // One file per day, named Activity_ plus the MMddyyyy date; each call opens it,
                // appends one line and closes it.
                using (var writer = new StreamWriter(ScribeTempLogPath+@"\Activity_" + DateTime.Today.ToString("MMddyyyy") + ".log", true, Encoding.UTF8))
                {
                    writer.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss:fff tt") + " - " + Message);
                }
            }
            catch (Exception ex)
            {

                
            }
        }

        /// <summary>
        /// Same flags as Run, but it returns right after exit without the pause and reports
        /// failures only on the progress form, not in the activity log.
        /// </summary>
        public void Run2(string output, string userID, string username, string password, string accessToken, string action, string sketchName, string profileID, string sketchMeta)
        {
            ScribeTempLogPath = output + @"\Logs";
            if (!Directory.Exists(ScribeTempLogPath))
                Directory.CreateDirectory(ScribeTempLogPath);

            try
            {
                Process process = new Process();

                // Configure the process using the StartInfo properties.
                process.StartInfo.WorkingDirectory = @"C:\Program Files (x86)\Scribe Sketch";
                process.StartInfo.FileName = "Scribe.exe";
                process.StartInfo.Arguments = " -output=" + Quote(output) + " -userID=" + Quote(userID) + " -username=" + Quote(username) + " -password=" + Quote(password) + " -accessToken=" + Quote(accessToken) + " -action=" + Quote(action) + " -sketchName=" + Quote(sketchName) + " -profileID=" + Quote(profileID) + " -sketchMeta=" + Quote(sketchMeta);
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;


                process.Start();
                process.WaitForExit();
                process.Dispose();
            }
            catch (Exception ex)
            {
                LoadProgress.Current.LogMessage(ex.Message + "\n" + ex.StackTrace);
            }
        }
    }
}

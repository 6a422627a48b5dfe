using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Melvano.TabletV3.Utilities
{
    public class Logger
    {
        private string _instanceName = "";
        private string _filePath = "";
        
        /// <summary>
        /// Create a new instance of a log that will write to a single directory
        /// </summary>
        /// <param name="InstanceName">Prefix of the log file</param>
        /// <param name="DefaultPath">The default path that we will write into</param>
        public Logger(string InstanceName, string DefaultPath)
        {
            _instanceName = InstanceName;
            _filePath = DefaultPath + "/Logs";
        }

        /// <summary>
        /// Create a new instance of a logger that will store in a tree structure
        /// </summary>
        /// <param name="InstanceName">Prefix of the log file</param>
        /// <param name="DefaultPath">The default path that we will write into</param>
        /// <param name="TreePath">Any sub folders or tree structure we will write to</param>
        public Logger(string InstanceName, string DefaultPath, string TreePath)
        {
            _instanceName = InstanceName;
            _filePath = DefaultPath + "/Logs";
            if (!Directory.Exists(_filePath))
            {
                Directory.CreateDirectory(_filePath);
            }
            _filePath = _filePath + @"/" + TreePath;
            if (!Directory.Exists(_filePath))
            {
                Directory.CreateDirectory(_filePath);
            }
        }

        /// <summary>
        /// Checks and creates the file path if it does not exist.
        /// </summary>
        private void InitPath()
        {
            if (!Directory.Exists(_filePath))
            {
                Directory.CreateDirectory(_filePath);
            }
        }

        /// <summary>
        /// Writes a chunk of content into our log file
        /// </summary>
        /// <param name="msg">The string data that we want to save into the log file</param>
        public void WriteChunk(string msg)
        {
            try
            {
                InitPath();
                using (var fs = new StreamWriter(_filePath + "/" + _instanceName + "_" + DateTime.Today.ToString("MMddyyyy") + ".log", true, Encoding.UTF8))
                {
                    fs.WriteLine("\n---------------------------------\n");
                    fs.Write(msg);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }
        /// <summary>
        /// Writes a single line to our log file
        /// </summary>
        /// <param name="msg">The current messages that we want to log</param>
        public void WriteLog(string msg)
        {
            try
            {
                InitPath();
                using (var fs = new StreamWriter(_filePath + "/" + _instanceName + "_" + DateTime.Today.ToString("MMddyyyy") + ".log", true, Encoding.UTF8))
                {
                    fs.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss:fff tt") + " - " + msg);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }

        /// <summary>
        /// Iterates through all of the log files and checks the creation time
        /// and uses that to purge old logs.
        /// </summary>
        private void CleanupLogs()
        {
            string[] files = Directory.GetFiles(_filePath, _instanceName + "*.log");
            DateTime creation = new DateTime();
            foreach (string file in files)
            {
                creation = File.GetCreationTime(file);

                if ((DateTime.Now.Date - creation.Date).TotalDays >= 120) //Delete everything older than 120 days
                {
                    File.Delete(file);
                }
            }
        }
    }
}

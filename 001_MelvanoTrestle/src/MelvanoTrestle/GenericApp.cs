/*
 * Starts an executable from its full path with the given arguments and blocks until it exits. On
 * failure it prints the exception and appends it to a daily error log in AppDataPath.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace MelvanoTrestle
{
    public class GenericApp
    {
        public void Run(string AppDataPath, string EXEPath, string Arguments)
        {
            try
            {
                Process process = new Process();
                // The path is split so that the executable's own folder becomes the working
                // directory.
                process.StartInfo.WorkingDirectory = Path.GetDirectoryName(EXEPath);
                process.StartInfo.FileName = Path.GetFileName(EXEPath);
                process.StartInfo.Arguments = Arguments;
                process.Start();
                process.WaitForExit();
                process.Dispose();


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                // If AppDataPath cannot be written, this StreamWriter throws out of the catch to
                // the caller.
                StreamWriter streamWriter = new StreamWriter(AppDataPath + "\\Error" + "__" + DateTime.Today.ToString("MMddyyyy") + ".log", append: true, Encoding.UTF8);
                streamWriter.WriteLine(ex.Message);
                streamWriter.WriteLine(ex.StackTrace);
                streamWriter.Close();
            }
        }
    }
}

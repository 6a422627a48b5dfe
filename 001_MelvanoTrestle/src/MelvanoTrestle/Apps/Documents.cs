/*
 * Starts the program at exePath with its own folder as the working directory and passes it three
 * arguments: the output, layout and data paths, each put through ScribeApp.Quote. It blocks until
 * that program exits.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace MelvanoTrestle.Apps
{
    public static class Documents
    {
        public static void Run(string exePath, string outputPath, string layoutPath, string dataPath)
        {
            Process process = new Process();
            process.StartInfo.WorkingDirectory = Path.GetDirectoryName(exePath);
            process.StartInfo.FileName = exePath;
            process.StartInfo.Arguments = ScribeApp.Quote(outputPath) + " " + ScribeApp.Quote(layoutPath) + " " + ScribeApp.Quote(dataPath);
            process.Start();
            process.WaitForExit();
            process.Dispose();
        }
    }
}

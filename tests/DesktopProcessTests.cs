/*
 * Runs the desktop BackgroundProcess.exe as a real child under Mono inside xvfb-run, one child per
 * test, in a temporary folder that each test instance creates and Dispose deletes. Run turns a
 * name and a parameter object into one JSON request line on the child's standard input. It reads
 * output up to the first line starting with {"response", then waits for the child to exit with
 * code 0. Parameters point the child at ordinary tools such as touch and sh, so the files they
 * leave show which arguments arrived. Two tests instead load built assemblies into the csharp
 * interpreter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xunit;

namespace Melvano.Tests
{
    /// <summary>
    /// The desktop program (001) as it runs: BackgroundProcess.exe under Mono and Xvfb, one request
    /// written on its standard input, its reply and what it left on disk checked.
    /// </summary>
    public sealed class DesktopProcessTests : IDisposable
    {
        /// <summary>
        /// This is the net48 build of project 001 for TabletHost's configuration. Run does not
        /// check that the file exists, so a missing build shows up as a failed DONE assertion
        /// rather than an error from Run.
        /// </summary>
        private static readonly string Exe = TabletHost.Root + "/001_MelvanoTrestle/src/BackgroundProcess/bin/" + TabletHost.Configuration + "/net48/BackgroundProcess.exe";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder. It is the
        /// child's working folder and the place where every expected file is checked.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory("melvano-desktop-").FullName;

        public DesktopProcessTests()
        {
            // ScribeApp starts Scribe.exe in @"C:\Program Files (x86)\Scribe Sketch"; Mono takes it as this
            // relative folder of the process's working folder, and the child fails if it is missing.
            Directory.CreateDirectory(dir + "/C:/Program Files (x86)/Scribe Sketch");
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void GenericRunsTheProgramAndExits()
        {
            // touch is the program and Arguments is one path, so the file "made" appears only if
            // the child ran EXEPath with Arguments.
            var (lines, exited) = Run("Generic", new { AppDataPath = dir, EXEPath = "/usr/bin/touch", Arguments = dir + "/made" });
            Assert.Contains("{\"response\":\"DONE\"}", lines);
            Assert.True(exited);
            Assert.True(File.Exists(dir + "/made"));
        }

        [Fact]
        public void PresenterStartsThePresentation()
        {
            // A presentation stays open while it is shown; one that has already ended fails WaitForInputIdle.
            var (lines, exited) = Run("Presenter", new { ExecutablePath = "/bin/sh", PresentationPath = "-c \"touch '" + dir + "/show'; sleep 3\"" });
            Assert.Contains("{\"response\":\"DONE\"}", lines);
            Assert.True(exited);
            Assert.True(File.Exists(dir + "/show"));
        }

        [Fact]
        public void DocumentsPassesTheThreePaths()
        {
            var (lines, exited) = Run("Documents", new { ExePath = "/usr/bin/touch", OutputPath = dir + "/out", LayoutPath = dir + "/layout", DataPath = dir + "/data" });
            Assert.Contains("{\"response\":\"DONE\"}", lines);
            Assert.True(exited);
            Assert.All(new[] { "/out", "/layout", "/data" }, name => Assert.True(File.Exists(dir + name)));
        }

        [Fact]
        public void ScribeRunsScribeSketchAndLogs()
        {
            // Folder and sketch names with spaces reach Scribe whole.
            var (lines, exited) = Run("Scribe", new { output = dir + "/my sketch", action = "edit", sketchName = "plan 2" });
            Assert.Contains("{\"response\":\"DONE\"}", lines);
            Assert.True(exited);
            // Scribe.args in the output folder lists the arguments Scribe got, one per line. A
            // name with a space therefore shows as one whole line, such as -sketchName=plan 2.
            var args = File.ReadAllLines(dir + "/my sketch/Scribe.args");
            Assert.Contains("-action=edit", args);
            Assert.Contains("-sketchName=plan 2", args);
            Assert.Single(Directory.GetFiles(dir + "/my sketch/Logs", "Activity_*.log"));
        }

        [Fact]
        public void ScribeSyncRunsScribeSketch()
        {
            var (lines, exited) = Run("ScribeSync", new { output = dir + "/sync dir", action = "sync" });
            Assert.Contains("{\"response\":\"DONE\"}", lines);
            Assert.True(exited);
            Assert.Equal(new[] { "-output=" + dir + "/sync dir", "-action=sync" }, File.ReadAllLines(dir + "/sync dir/Scribe.args"));
        }

        [Fact]
        public void ScribeRunAndRun2PassEachCredentialWhole()
        {
            string bin = TabletHost.Root + "/001_MelvanoTrestle/src/MelvanoTrestle/bin/" + TabletHost.Configuration + "/net48/";
            // {0} is the only placeholder. string.Format(call, "run") gives ("<dir>/run", "7",
            // "Ann Lee", "open sesame", "t", "edit", "plan", "9", "true"); so the script makes one
            // ScribeApp and calls Run and then Run2, each writing into its own output folder.
            string call = "(\"" + dir + "/{0}\", \"7\", \"Ann Lee\", \"open sesame\", \"t\", \"edit\", \"plan\", \"9\", \"true\");";
            var start = new ProcessStartInfo("csharp") { RedirectStandardOutput = true, WorkingDirectory = dir };
            start.Environment["PATH"] = TabletHost.Root + "/stubs/bin:" + Environment.GetEnvironmentVariable("PATH");
            start.Environment["MONO_IOMAP"] = "all";
            foreach (string arg in new[] { "-r:" + bin + "MelvanoTrestle.dll", "-e", "var app = new MelvanoTrestle.ScribeApp(); app.Run" + string.Format(call, "run") + " app.Run2" + string.Format(call, "run2") })
                start.ArgumentList.Add(arg);
            using (var process = Process.Start(start))
            {
                // Output is read to the end before waiting, so the child cannot stall on a full
                // pipe. Its exit code is not checked; only the Scribe.args files are.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
            foreach (string output in new[] { "/run", "/run2" })
            {
                var args = File.ReadAllLines(dir + output + "/Scribe.args");
                Assert.Equal(new[] { "-username=Ann Lee", "-password=open sesame" }, args.Skip(2).Take(2));
            }
        }

        [Fact]
        public void QuickSketchEndsInItsErrorLog()
        {
            // Empty Path and ScreenSize still give a DONE reply. The failure shows only as exactly
            // one non-empty Error__*.log in dir, which Single and NotEmpty enforce.
            var (lines, exited) = Run("QuickSketch", new { Path = "", ScreenSize = "", Icad = dir + "/plan.icad", WorkingDirectory = dir });
            Assert.Contains("{\"response\":\"DONE\"}", lines);
            Assert.True(exited);
            Assert.NotEmpty(File.ReadAllText(Directory.GetFiles(dir, "Error__*.log").Single()));
        }

        [Fact]
        public void UnknownNameGetsAnEmptyReplyAndTheWindowStays()
        {
            // An unknown name still gets a reply, with an empty response. The child then keeps
            // running past Run's 20 s wait, and Run kills it.
            var (lines, exited) = Run("Nothing", new { });
            Assert.Contains("{\"response\":\"\"}", lines);
            Assert.False(exited);
        }

        [Fact]
        public void DesktopBridgeLinkRunsTheLinkTest()
        {
            // The desktop library and BackgroundProcess.exe are both referenced so Link can
            // resolve against them. The test passes only if the output is the single line "linked"
            // and the exit code is 0.
            string bin = TabletHost.Root + "/004_MelvanoTabletV3Desktop/src/bin/" + TabletHost.Configuration + "/net48/";
            var start = new ProcessStartInfo("csharp") { RedirectStandardOutput = true };
            foreach (string arg in new[] { "-r:" + bin + "Melvano.TabletV3.Desktop.dll", "-r:" + bin + "BackgroundProcess.exe", "-e", "Melvano.TabletV3.Desktop.DesktopBridge.Link(); print(\"linked\");" })
                start.ArgumentList.Add(arg);
            using var process = Process.Start(start);
            Assert.Equal("linked", process.StandardOutput.ReadToEnd().Trim());
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        // Starts the program in the test's folder with the Scribe stand-in on PATH, writes the request,
        // and returns the lines printed up to the reply and whether it then exited with 0 (it is killed
        // if it has not).
        private (List<string> Lines, bool Exited) Run(string name, object parameter)
        {
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + Exe + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = dir
            };
            start.Environment["PATH"] = TabletHost.Root + "/stubs/bin:" + Environment.GetEnvironmentVariable("PATH");
            start.Environment["MONO_IOMAP"] = "all";
            using var process = Process.Start(start);
            try
            {
                string request = JsonConvert.SerializeObject(new { Name = name, Parameter = parameter });
                // The request is serialized twice. For Run("Nothing", new { }) the inner string is
                // {"Name":"Nothing","Parameter":{}}, and the line written is
                // {"request":"{\"Name\":\"Nothing\",\"Parameter\":{}}"}. Closing input right after
                // gives the child end of input.
                process.StandardInput.WriteLine(JsonConvert.SerializeObject(new { request }));
                process.StandardInput.Close();
                var lines = new List<string>();
                var read = Task.Run(() =>
                {
                    string line;
                    while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("{\"response\""))
                        lines.Add(line);
                    // The reply line ends the loop and is added last. If output ends first, null
                    // is added instead, so the DONE assertions fail rather than the read hanging.
                    lines.Add(line);
                });
                Assert.True(read.Wait(TimeSpan.FromSeconds(60)), "no reply");
                bool exited = process.WaitForExit(20000);
                return (lines, exited && process.ExitCode == 0);
            }
            finally
            {
                // Kill(true) ends the whole tree, xvfb-run with its X server and Mono. It runs
                // even when an assertion above throws.
                if (!process.HasExited)
                    process.Kill(true);
            }
        }
    }
}

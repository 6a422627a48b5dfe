/*
 * Runs the host in a TabletHost and talks to it as the page would, sending JSON method messages
 * and app links on its input. It checks replies and side effects by matching the lines it prints,
 * such as navigate, script, launch, toast and alert. Alerts are answered by sending yes or no.
 * ScriptArgument recovers the string that a printed script passes to a page function.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Melvano.Tests
{
    /// <summary>
    /// Page messages and app links, through App and HybridApp as the UWP host joins them
    /// </summary>
    public class TabletAppTests
    {
        [Fact]
        public void StartWritesDeviceIdPointsWebViewAndServesLocalState()
        {
            using var host = new TabletHost();
            // Start alone must navigate the web view and write UUID.txt before any page message
            // arrives.
            Assert.Contains("navigate: ms-appx-web:///www/index.html", host.Lines);
            Assert.True(File.Exists(host.LocalState + "/UUID.txt"));
            Assert.Equal("\"" + host.LocalState + "\"", TabletHost.Get("FileSystem/GetStoragePath"));
        }

        [Fact]
        public void AppStartUpSentRepliesDeviceDataAndWritesDeviceLog()
        {
            using var host = new TabletHost();
            var reply = host.StartUp();
            Assert.Contains("ReceivedNativeData", reply);
            // The device ID in the reply must equal the text of UUID.txt exactly.
            Assert.Contains("\"DeviceID\":\"" + File.ReadAllText(host.LocalState + "/UUID.txt") + "\"", reply);
            Assert.Contains("\"Platform\":\"UWP\"", reply);
            Assert.Contains("\"AppVersion\":\"1.0.0.0\"", reply);
            Assert.Contains("\"StoragePath\":\"" + host.LocalState + "\"", reply);
            Assert.Contains("\"URLPath\":\"http://127.0.0.1:9696/api/Storage/\"", reply);
            Assert.Contains(Directory.GetFiles(host.LocalState, "*", SearchOption.AllDirectories), f => f.Contains("Device_"));
        }

        [Fact]
        public void RepliesReachThePageWholeWhenPathsHoldAnApostrophe()
        {
            // An apostrophe in the folder name would end a single-quoted script argument early
            // unless it is escaped; the test checks that the page receives the whole path.
            using var host = new TabletHost(folder: "O'Brien's LocalState");
            var reply = JObject.Parse(ScriptArgument(host.StartUp(), "ReceivedNativeData"));
            Assert.Equal(host.LocalState, (string)reply["Body"]["StoragePath"]);
            host.Send("{\"Method\":\"OpenCamera\"}");
            var photo = ScriptArgument(host.WaitFor("_prm_Camera_Resolve("), "_prm_Camera_Resolve");
            Assert.StartsWith(host.LocalState, photo);
            Assert.True(File.Exists(photo));
        }

        /// <summary>
        /// The single-quoted string that the printed script passes to the page's function, as the page
        /// reads it; a script whose result is awaited is printed inside the web view's eval wrapper
        /// </summary>
        private static string ScriptArgument(string line, string function)
        {
            // Matches one single-quoted string of characters that are neither a quote nor a
            // backslash, or a backslash with the character after it, so an escaped quote stays
            // inside.
            const string quoted = @"'((?:[^'\\]|\\.)*)'";
            string script = line.Substring("script: ".Length);
            // For an awaited script, the page call is itself a quoted string inside the eval
            // wrapper, so it is unescaped once to reach the call.
            var eval = Regex.Match(script, @"^try\{JSON\.stringify\(eval\(" + quoted + @"\)\)\}catch\(e\)\{'null'\};$");
            if (eval.Success)
            {
                script = Regex.Unescape(eval.Groups[1].Value);
            }
            var match = Regex.Match(script, "^" + function + @"\(" + quoted + @"\);?$");
            Assert.True(match.Success, script);
            // Regex.Unescape drops the escaping backslashes; for example, \' becomes a plain
            // quote, giving the string as the page reads it.
            return Regex.Unescape(match.Groups[1].Value);
        }

        [Fact]
        public void PageMessagesCameraLaunchUpdatesAndUnknownMethods()
        {
            using var host = new TabletHost();
            host.StartUp();

            host.Send("{\"Method\":\"OpenCamera\"}");
            var photo = host.WaitFor("_prm_Camera_Resolve(");
            // Splitting on quotes takes the first quoted part, the photo path; this works because
            // the default folder name has no apostrophe.
            Assert.True(File.Exists(photo.Split('\'')[1]));

            // A missing file launches nothing, and blank or unknown methods do nothing: the next
            // line printed is the launch of the existing file.
            host.Send("{\"Method\":\"LaunchFile\",\"Parameter\":{\"FilePath\":\"" + host.LocalState + "/missing.pdf\"}}");
            host.Send("{\"Method\":\"\"}");
            host.Send("{\"Method\":\"NoSuchMethod\"}");
            host.Send("{\"Method\":\"LaunchFile_iOS\",\"Parameter\":{\"FilePath\":\"" + host.LocalState + "/UUID.txt\"}}");
            // Messages are handled in order, so a launch printed for the missing file would arrive
            // first and fail this equality.
            Assert.Equal("launch: " + host.LocalState + "/UUID.txt", host.WaitFor("launch: "));

            host.Send("{\"Method\":\"CheckForUpdates\"}");
            host.WaitFor("toast: There is new Version Update");
            host.WaitFor("alert: ");
            // Answering yes must resolve the page's promise with true; the second round checks
            // that no resolves it with false.
            host.Send("yes");
            host.WaitFor("_prm_CheckForUpdates_Resolve(true)");
            host.Send("{\"Method\":\"CheckForUpdates\"}");
            host.WaitFor("alert: ");
            host.Send("no");
            host.WaitFor("_prm_CheckForUpdates_Resolve(false)");
        }

        [Fact]
        public void CloseAppEndsTheHost()
        {
            using var host = new TabletHost();
            host.Send("{\"Method\":\"CloseApp\"}");
            // CloseApp must end the host process on its own, without StartUp being called first.
            Assert.True(host.Exited(20));
        }

        [Fact]
        public void AppLinkStoresSketchForTheJobCodeOrReportsInvalidFormat()
        {
            using var host = new TabletHost();
            // deeplink.txt holds the job code the sketch is filed under; MRS1 names both the Temp
            // folder and the stored files.
            File.WriteAllText(host.LocalState + "/deeplink.txt", "MRS1");
            var jpeg = Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            // The result parameter is Base64 of a JSON object whose Preview Images value is itself
            // Base64 image data.
            var result = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"Preview Images\":\"" + jpeg + "\"}"));

            host.Send("melvano://tabletapp?result=" + result);
            host.WaitFor("AppSuccessStatusIndicator('Base64 Data Received! <br>Sketch: True')");
            var folder = host.LocalState + "/Temp/MRS1/";
            Assert.Contains("Preview Images", File.ReadAllText(folder + "SketchData.json"));
            Assert.Equal(jpeg, File.ReadAllText(folder + "MRS1.txt"));
            // The image is stored both as its Base64 text and decoded into a jpg file named with a
            // 2D suffix.
            Assert.Equal(Convert.FromBase64String(jpeg), File.ReadAllBytes(folder + "MRS12D.jpg"));

            // An app link without result, or with a host other than tabletapp, is reported to the
            // page as an invalid format.
            host.Send("melvano://tabletapp?other=1");
            host.WaitFor("AppErrorStatusIndicator('Invalid Format.')");
            host.Send("melvano://tabletweb?result=" + result);
            host.WaitFor("AppErrorStatusIndicator('Invalid Format.')");
        }
    }
}

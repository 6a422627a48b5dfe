using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Melvano.Tests
{
    /// <summary>
    /// Device/CallScribe through the running host (under Xvfb): params.txt is written, the full-trust
    /// launcher starts the package's BackgroundProcess, the host sends it the request and prints its reply.
    /// </summary>
    public sealed class ScribeChainTests
    {
        [Fact]
        public void CallScribeRunsTheRequestInTheDesktopProcess()
        {
            using var host = new TabletHost(xvfb: true);
            host.StartUp();
            string dir = Path.GetDirectoryName(host.LocalState);
            string request = "{\"Name\":\"Generic\",\"Parameter\":{\"AppDataPath\":\"" + dir + "\",\"EXEPath\":\"/usr/bin/touch\",\"Arguments\":\"" + dir + "/made\"}}";
            Assert.Equal("\"SUCCESS\"", TabletHost.Post("Device/CallScribe", request));
            Assert.Equal(request, File.ReadAllText(host.LocalState + "/params.txt"));
            Assert.Equal("reply: {\"response\":\"DONE\"}", host.WaitFor("reply: ", 60));
            Assert.True(File.Exists(dir + "/made"));
        }

        [Fact]
        public void WithoutTheDesktopProcessCallScribeAnswersTheLaunchersError()
        {
            string package = Directory.CreateTempSubdirectory("melvano-package-").FullName;
            using var host = new TabletHost(new Dictionary<string, string> { ["MELVANO_PACKAGE_DIR"] = package });
            host.StartUp();
            Assert.StartsWith("\"The full-trust process was not found in the package: " + package, TabletHost.Post("Device/CallScribe", "{\"Name\":\"Generic\"}"));
            host.StartUp(); // the host goes on
        }
    }
}

/*
 * Drives the page's Synchronize message through a running TabletHost, against a sync API whose
 * local URL is passed in an environment variable. Records are inserted over the host's SQL
 * endpoints into the user database that StartWithUserDatabase selects. Synchronize sends the
 * message, waits for the host's progress lines, then reads the uploads the stub server wrote to a
 * folder. The second test replaces the stub with a raw TCP listener that answers only GET
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Melvano.TabletV3.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Melvano.Tests
{
    /// <summary>
    /// Synchronize through HybridApp as the UWP host joins it, against the sync API replacement
    /// </summary>
    public class SyncTests
    {
        /// <summary>
        /// Rows modified at the newer time count as changed since their last sync; the job modified
        /// at the older time is expected not to be uploaded.
        /// </summary>
        const string Old = "2026-12-01T00:00:00", New = "2026-12-10T00:00:00";
        /// <summary>
        /// UserID 7 and CompanyCode C1 agree with the C1 and 7 in the database file name selected
        /// in StartWithUserDatabase.
        /// </summary>
        const string Sync = "{\"Method\":\"Synchronize\",\"Parameter\":{\"UserID\":7,\"CompanyCode\":\"C1\"}}";

        [Fact]
        public void SynchronizeUploadsChangedPropertyJobsWithTheirRows()
        {
            int port = TabletHost.FreePort();
            using var host = new TabletHost(new Dictionary<string, string> { { "MELVANO_SYNC_API", "http://127.0.0.1:" + port + "/" } });
            var uploads = Directory.CreateDirectory(host.LocalState + "/../uploads").FullName;
            var db = StartWithUserDatabase(host);
            // A new local job, a changed job, and an unchanged one; the first two with an appointment and a note.
            foreach (var (job, property, local, modified) in new[] { (-1, -1, true, New), (101, 201, false, New), (102, 202, false, Old) })
            {
                // Each job gets its own Property row; job -1 is local, and both it and its
                // property -1 are expected in the upload.
                Insert(db, "Property", new Property { ID = property, Modified = modified, LastSyncDate = Old });
                Insert(db, "PropertyJob", new PropertyJob { ID = job, PropertyID = property, LocalJob = local, Modified = modified, LastSyncDate = Old });
                if (modified == New)
                {
                    // Child IDs are the job ID times 10, so job -1 gives -10 and job 101 gives
                    // 1010, the appointment IDs asserted later.
                    Insert(db, "Appointment", new Appointment { ID = job * 10, PropertyJobID = job, Modified = New, LastSyncDate = Old });
                    Insert(db, "PropertyJobNote", new PropertyJobNote { ID = job * 10, PropertyJobID = job, Modified = New, LastSyncDate = Old, Note = "note " + job });
                }
            }

            // The sync API down: nothing is uploaded and the host goes on answering the page.
            host.Send(Sync);
            // While the API is unreachable, no DisplayProgress line may be printed, and StartUp
            // shows the host still answers the page.
            host.StartUp();
            Assert.DoesNotContain(host.Lines, line => line.Contains("DisplayProgress"));

            // The stub starts only now, on the port reserved earlier, and writes each upload it
            // receives into the uploads folder.
            using var server = Process.Start(new ProcessStartInfo("dotnet", TabletHost.Root + "/stubs/SyncServer/bin/" + TabletHost.Configuration + "/net10.0/SyncServer.dll " + port + " " + uploads) { RedirectStandardOutput = true });
            try
            {
                Assert.Contains("listening", server.StandardOutput.ReadLine());
                // Reading the rest of the server's output in the background keeps its redirected
                // output pipe from filling up and blocking it.
                System.Threading.Tasks.Task.Run(() => server.StandardOutput.ReadToEnd());

                // No LastSyncTable row: an empty LastSyncDate; then with one: its date.
                Assert.All(Synchronize(host, uploads, 2), upload => Assert.Equal(JTokenType.Null, upload["LastSyncDate"].Type));
                Insert(db, "LastSyncTable", new LastSyncTable { ID = 1, TableName = "PropertyJob", LastSyncDate = "2026-12-05T00:00:00" });
                var sent = Synchronize(host, uploads, 4).Skip(2).ToList();

                Assert.Equal(new[] { -1, 101 }, sent.Select(upload => (int)upload["PropertyJob"]["ID"]));
                Assert.Equal(new[] { -1, 201 }, sent.Select(upload => (int)upload["Property"]["ID"]));
                Assert.Equal(new[] { -10, 1010 }, sent.Select(upload => (int)upload["Appointments"].Single()["ID"]));
                Assert.Equal(new[] { "note -1", "note 101" }, sent.Select(upload => (string)upload["PropertyJobNote"].Single()["Note"]));
                // The LastSyncTable date is expected back as text with milliseconds and a Z
                // suffix.
                Assert.All(sent, upload => Assert.Equal("2026-12-05T00:00:00.000Z", (string)upload["LastSyncDate"]));
                Assert.All(sent, upload => Assert.Equal("C1", (string)upload["CompanyCode"]));
            }
            finally
            {
                // Killed in finally so that a failing assertion does not leave the stub running on
                // its port.
                server.Kill();
            }
        }

        [Fact]
        public void AFailedUploadIsShownToThePageAndTheHostGoesOn()
        {
            // A sync API that answers its time but closes the connection of each upload unanswered
            using var api = new TcpListener(IPAddress.Loopback, 0);
            api.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)api.LocalEndpoint).Port + "/";
            // Each accepted connection is disposed after its first request line. A GET gets the
            // newer time as its body once its headers are read; any other request, such as an
            // upload, is closed without a reply.
            System.Threading.Tasks.Task.Run(() =>
            {
                while (true)
                {
                    using var client = api.AcceptTcpClient();
                    var reader = new StreamReader(client.GetStream());
                    if (reader.ReadLine().StartsWith("GET"))
                    {
                        // Reads past the headers to the blank line that ends them before
                        // answering.
                        while (reader.ReadLine() != "")
                        {
                        }
                        client.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + New.Length + "\r\nConnection: close\r\n\r\n" + New));
                    }
                }
            });
            using var host = new TabletHost(new Dictionary<string, string> { { "MELVANO_SYNC_API", url } });
            var db = StartWithUserDatabase(host);
            Insert(db, "Property", new Property { ID = -1, Modified = New, LastSyncDate = Old });
            Insert(db, "PropertyJob", new PropertyJob { ID = -1, PropertyID = -1, LocalJob = true, Modified = New, LastSyncDate = Old });

            host.Send(Sync);
            // The failure reaches the page as a DisplayProgress call whose text carries a
            // FailureReason.
            Assert.Contains("AppHelper.DisplayProgress(", host.WaitFor("\"FailureReason\":\""));
            host.StartUp();
        }

        /// <summary>
        /// Runs a sync to its end; every upload the server holds by then, oldest first
        /// </summary>
        static List<JObject> Synchronize(TabletHost host, string uploads, int count)
        {
            host.Send(Sync);
            // The last status line means both PropertyJob uploads are done before the folder is
            // read.
            host.WaitFor("\"CurrentStatus\":\"Preparing for Record Sync\"");
            host.WaitFor("\"CurrentStatus\":\"Uploaded 1/2 Records for [PropertyJob]\"");
            host.WaitFor("\"CurrentStatus\":\"Uploaded 2/2 Records for [PropertyJob]\"");
            // Sorting by file name gives the order the callers rely on when they compare the
            // uploads with job -1 first.
            var files = Directory.GetFiles(uploads).OrderBy(file => file).ToList();
            Assert.Equal(count, files.Count);
            // DateParseHandling.None keeps dates as the strings that were written, so LastSyncDate
            // is compared as exact text.
            return files.Select(file => JObject.Load(new JsonTextReader(new StringReader(File.ReadAllText(file))) { DateParseHandling = DateParseHandling.None })).ToList();
        }

        /// <summary>
        /// The page's start-up, then the user database that Synchronize opens selected, its tables made
        /// </summary>
        static object StartWithUserDatabase(TabletHost host)
        {
            host.StartUp();
            var db = new { DatabaseName = "Melvano_User_C1_7.db", DatabasePath = host.LocalState };
            // The same anonymous object is the SelectDatabase body and, through JObject.FromObject
            // in Insert, the base of every insert request.
            TabletHost.Post("SQL/SelectDatabase", JsonConvert.SerializeObject(db));
            TabletHost.Get("SystemUser/GetUsers");
            return db;
        }

        static void Insert(object db, string model, object record)
        {
            var request = JObject.FromObject(db);
            request["ModelName"] = model;
            request["IncomingRecord"] = JObject.FromObject(record);
            // Any reply other than 1 fails the test at the insert itself.
            Assert.Equal("1", TabletHost.Post("SQL/InsertRecord", request.ToString()));
        }
    }
}

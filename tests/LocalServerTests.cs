/*
 * Tests the tablet app's local HTTP server the way its web page calls it, through TabletHost's
 * Http, Get and Post helpers, against one app per test class that LocalServerFixture starts and
 * disposes. Most tests write files or SQLite databases under LocalState, call a route, and compare
 * the JSON reply and what is left on disk. Each test uses its own subfolder or database name. The
 * selected database is server-wide state, so tests that read it through SystemUser or PropertyJob
 * routes call SQL/SelectDatabase first. Remote is an HttpListener that serves downloads and echoes
 * uploads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Melvano.TabletV3.Data;
using Melvano.TabletV3.Models;
using Melvano.TabletV3.Pages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using UwpHost;
using Xamarin.Forms;
using Xunit;

namespace Melvano.Tests
{
    /// <summary>
    /// One tablet app for the class, its package folder (for the app's www/assets) a fresh one
    /// </summary>
    public sealed class LocalServerFixture : IDisposable
    {
        /// <summary>
        /// This is a fresh folder for each test class. The app reads www/assets from it, and the
        /// storage test writes report.css under it.
        /// </summary>
        public readonly string Package = Directory.CreateTempSubdirectory("melvano-pkg-").FullName;
        public readonly TabletHost Host;

        public LocalServerFixture()
        {
            // MELVANO_PACKAGE_DIR is the variable Package.InstalledLocation reads, so this folder
            // becomes the app's installed location.
            Host = new TabletHost(new Dictionary<string, string> { ["MELVANO_PACKAGE_DIR"] = Package });
            Host.StartUp();
        }

        public void Dispose() => Host.Dispose();
    }

    /// <summary>
    /// The local server's API as the web page calls it (jobs 18-29, 31, 32) and the DataSample screen
    /// </summary>
    public class LocalServerTests : IClassFixture<LocalServerFixture>
    {
        private readonly TabletHost host;
        private readonly string ls;
        private readonly string package;

        public LocalServerTests(LocalServerFixture fixture)
        {
            host = fixture.Host;
            ls = host.LocalState;
            package = fixture.Package;
        }

        /// <summary>
        /// Posts the object as JSON and parses the reply as JSON. A text reply such as SUCCESS must
        /// therefore arrive as a JSON string, and a reply that is not JSON makes JToken.Parse
        /// throw.
        /// </summary>
        private static JToken Call(string path, object body) => JToken.Parse(TabletHost.Post(path, JsonConvert.SerializeObject(body)));

        private static JToken Get(string path) => JToken.Parse(TabletHost.Get(path));

        /// <summary>
        /// The SQL request for the database of that name in LocalState
        /// </summary>
        private object Db(string name, object request)
        {
            // Sets the two database fields on a copy of the request, replacing any fields of the
            // same name. For example, Db("t.db", new { Querystring = "X" }) gives
            // {"Querystring":"X","DatabaseName":"t.db","DatabasePath":ls}.
            var fields = JObject.FromObject(request);
            fields["DatabaseName"] = name;
            fields["DatabasePath"] = ls;
            return fields;
        }

        [Fact]
        public void PathsAreStorageInstallationAndSelectedDatabase()
        {
            Assert.Equal(ls, Get("FileSystem/GetStoragePath"));
            Assert.Equal("ms-appx-web:///www/", Get("FileSystem/GetInstallationPath"));
            // SelectDatabase answers the full path and stores the bare name in LocalState's
            // DBN.txt. GetDatabasePath then answers the same path.
            Assert.Equal(ls + "/p.db", Call("SQL/SelectDatabase", new { DatabaseName = "p.db", DatabasePath = ls }));
            Assert.Equal(ls + "/p.db", Get("FileSystem/GetDatabasePath"));
            Assert.Equal("p.db", File.ReadAllText(ls + "/DBN.txt"));
        }

        [Fact]
        public void CreateCopyAndMoveFilesAndFolders()
        {
            string d = ls + "/fs19";
            // fs19 does not exist yet, so this one call must create every missing level and answer
            // the full path.
            Assert.Equal(d + "/a/b", Call("FileSystem/CreateFolder", new { FullFoldername = d + "/a/b" }));
            File.WriteAllText(d + "/a/one.txt", "1");
            File.WriteAllText(d + "/a/b/two.txt", "2");
            Directory.CreateDirectory(d + "/a/b/empty");

            Assert.Equal(d + "/one.txt", Call("FileSystem/CopyFile", new { SourceFilename = d + "/a/one.txt", DestinationFilename = d + "/one.txt" }));
            // CopyFolder is called by GET with query parameters. It copies the whole tree, empty
            // folders included, and answers the destination.
            Assert.Equal(d + "/copy", Get($"FileSystem/CopyFolder?SourceFoldername={d}/a&DestinationFoldername={d}/copy"));
            Assert.Equal("2", File.ReadAllText(d + "/copy/b/two.txt"));
            Assert.True(Directory.Exists(d + "/copy/b/empty"));

            Assert.Equal(d + "/moved.txt", Call("FileSystem/MoveFile", new { SourceFilename = d + "/one.txt", DestinationFilename = d + "/moved.txt" }));
            Assert.Equal(d + "/movedb", Call("FileSystem/MoveFolder", new { SourceFilename = d + "/a/b", DestinationFilename = d + "/movedb" }));
            Assert.False(File.Exists(d + "/one.txt") || Directory.Exists(d + "/a/b"));
            Assert.Equal("2", File.ReadAllText(d + "/movedb/two.txt"));
            Assert.Equal("1", File.ReadAllText(d + "/moved.txt"));
        }

        [Fact]
        public void ListCheckAndDescribeFiles()
        {
            string d = ls + "/fs20";
            Directory.CreateDirectory(d + "/sub");
            File.WriteAllText(d + "/x.txt", "x");
            File.WriteAllText(d + "/y.txt", "y");

            // GetFolderFiles answers bare names and GetFolderFilesFull full paths, with files only
            // and not the sub folder. Both lists are sorted before comparing, so the server's
            // order does not matter.
            Assert.Equal(new[] { "x.txt", "y.txt" }, Call("FileSystem/GetFolderFiles", new { FullFoldername = d }).ToObject<string[]>().OrderBy(n => n));
            Assert.Equal(new[] { d + "/x.txt", d + "/y.txt" }, Call("FileSystem/GetFolderFilesFull", new { FullFoldername = d }).ToObject<string[]>().OrderBy(n => n));
            // No test here creates UUID.txt; the root listing of LocalState is expected to contain
            // it already.
            Assert.Contains("UUID.txt", Get("FileSystem/GetRootFolderFiles").ToObject<string[]>());
            Assert.True((bool)Call("FileSystem/CheckPathExist", new { FileOrFolderPath = d + "/sub" }));
            Assert.False((bool)Call("FileSystem/CheckPathExist", new { FileOrFolderPath = d + "/none" }));
            // The expected text is the last write time as this process's default DateTime.ToString
            // gives it, then a comma and the file name.
            Assert.Equal(new FileInfo(d + "/x.txt").LastWriteTime + ",x.txt", Call("FileSystem/GetFileBasicProperties", new { filepath = d + "/x.txt" }));
        }

        [Fact]
        public void DeleteFileAndFolderTree()
        {
            string d = ls + "/fs21";
            Directory.CreateDirectory(d + "/tree/sub");
            File.WriteAllText(d + "/tree/sub/f.txt", "f");
            File.WriteAllText(d + "/g.txt", "g");
            Assert.Equal("SUCCESS", Call("FileSystem/DeleteFile", new { FullFilename = d + "/g.txt" }));
            Assert.Equal("SUCCESS", Call("FileSystem/DeleteFolder", new { FullFolderPath = d + "/tree" }));
            Assert.Empty(Directory.GetFileSystemEntries(d));
        }

        [Fact]
        public void ReadAndWriteContentDataAndDatabaseFiles()
        {
            string f = ls + "/fs22.txt";
            Assert.Equal("SUCCESS", Call("FileSystem/WriteFileContent", new { FullFilename = f, FileContent = "héllo" }));
            Assert.Equal("héllo", Call("FileSystem/ReadFileContent", new { FullFilename = f }));
            // AAEC/w== is base64 for the four bytes checked below, which must be written
            // unchanged.
            Assert.Equal("SUCCESS", Call("FileSystem/WriteFileData", new { FullFilename = ls + "/fs22.bin", FileContentB64 = "AAEC/w==" }));
            Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(ls + "/fs22.bin"));

            // Writing over a .db that the server has open (closing it first) leaves it reading as written.
            Call("SQL/ExecuteNonQuery", Db("fs22.db", new { Querystring = "CREATE TABLE T (A)" }));
            Assert.Equal("SUCCESS", Call("FileSystem/WriteFileContent", new { FullFilename = ls + "/fs22.db", FileContent = "" }));
            // The empty write leaves a zero-length file, which SQLite opens as an empty database.
            // sqlite_master therefore has no rows, and the table created above is gone.
            Assert.Empty(Call("SQL/ExecuteQuery", Db("fs22.db", new { Querystring = "SELECT name FROM sqlite_master" })));
        }

        [Fact]
        public void LogMessageWritesInstanceLog()
        {
            Assert.Equal("SUCCESS", Call("FileSystem/LogMessage", new { Instance = "Page23", Message = "page says hi" }));
            // LogMessage writes under LocalState/Logs a file named after Instance followed by an
            // underscore. Single requires exactly one such file.
            var log = Directory.GetFiles(ls + "/Logs", "Page23_*.log").Single();
            Assert.Contains("page says hi", File.ReadAllText(log));
        }

        [Fact]
        public void DownloadFileAndZipThenExtractMovingTheDatabase()
        {
            using var remote = new Remote();
            remote.Files["/f.txt"] = Encoding.UTF8.GetBytes("remote text");
            var zip = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable after the archive is disposed, which is when
            // the zip's directory gets written.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                using (var w = new StreamWriter(archive.CreateEntry("sub/f.txt").Open())) w.Write("in zip");
                using (var w = new StreamWriter(archive.CreateEntry("U.db").Open())) w.Write("the db");
            }
            remote.Files["/p.zip"] = zip.ToArray();
            string d = ls + "/fs24";
            Directory.CreateDirectory(d + "/db");

            Assert.Equal(d + "/f.txt", Call("FileSystem/DownloadFile", new { FileUrl = remote.Url + "f.txt", DownloadFilename = d + "/f.txt" }));
            Assert.Equal("remote text", File.ReadAllText(d + "/f.txt"));
            Assert.Equal(d + "/p.zip", Call("FileSystem/DownloadZip", new { FileUrl = remote.Url + "p.zip", DownloadFilename = d + "/p.zip" }));
            Assert.Equal(zip.ToArray(), File.ReadAllBytes(d + "/p.zip"));
            // The download's progress and completion events come from the thread pool, in either order.
            string opening = "AppContext.displayprogress({Stage:12,CurrentStatus:'Opening Package...'});";
            // For a zip of N bytes, the finished line reads ProgressCurrent:N,ProgressTotal:N.
            string downloaded = "ProgressCurrent:" + zip.Length + ",ProgressTotal:" + zip.Length;
            var progress = new List<string>();
            while (!progress.Any(line => line.Contains(opening)) || !progress.Any(line => line.Contains(downloaded)))
            {
                // The prefix Stage:1 also matches Stage:12, so each wait takes the next line of
                // either stage. The loop ends once both the opening line and the finished line
                // have been seen.
                progress.Add(host.WaitFor("AppContext.displayprogress({Stage:1"));
            }

            // With DatabaseName U.db, the entry of that name goes to DatabasePath instead of
            // OutputDirectory, while the other entries keep their folders. The downloaded zip is
            // gone afterwards.
            Assert.Equal("DONE", Call("FileSystem/ExtractZip", new { SourceFilename = d + "/p.zip", OutputDirectory = d + "/out", DatabaseName = "U.db", DatabasePath = d + "/db" }));
            Assert.Equal("in zip", File.ReadAllText(d + "/out/sub/f.txt"));
            Assert.Equal("the db", File.ReadAllText(d + "/db/U.db"));
            Assert.False(File.Exists(d + "/out/U.db") || File.Exists(d + "/p.zip"));
        }

        [Fact]
        public void UploadFilePostsFileAndBodyFieldsAndAnswersTheReply()
        {
            using var remote = new Remote();
            File.WriteAllText(ls + "/up25.txt", "upload me");
            // Body's fields become form fields next to the file part, and the receiver's answer
            // comes back as the reply string.
            var reply = (string)Call("FileSystem/UploadFile", new { UploadURL = remote.Url + "receive", FullFilename = ls + "/up25.txt", Body = new { JobID = 5, Note = "n" } });
            // The receiver answers "got" and the multipart body; the app escapes the quotes.
            Assert.StartsWith("\\\"got\\\"--", reply);
            // Each part carries its value after a blank line. So \r\n\r\n5\r\n shows JobID's
            // value, and \r\n\r\nupload me\r\n shows the file's content.
            foreach (var part in new[] { "JobID", "\r\n\r\n5\r\n", "Note", "\r\n\r\nn\r\n", "filename=", "up25.txt", "\r\n\r\nupload me\r\n" })
            {
                Assert.Contains(part, reply);
            }
        }

        [Fact]
        public void ReadSketchMetaAnswersTheRooms()
        {
            File.WriteAllText(ls + "/sketch26.json", "{\"Rooms\":[{\"RoomName\":\"Kitchen\",\"RoomID\":3,\"RoomDimension\":{\"Metric\":\"3m\"},\"Buildings\":[{\"BuildingName\":\"Main\"}]}]}");
            var room = Call("FileSystem/ReadSketchMeta", new { FullFilename = ls + "/sketch26.json" })["Rooms"][0];
            Assert.Equal(("Kitchen", 3, "3m", "Main"), ((string)room["RoomName"], (int)room["RoomID"], (string)room["RoomDimension"]["Metric"], (string)room["Buildings"][0]["BuildingName"]));
        }

        [Fact]
        public void SqlRecordsInsertSelectUpdateDeleteAndErrors()
        {
            // GetUsers takes no database argument, so t.db is selected first, and it starts with
            // no users.
            Call("SQL/SelectDatabase", new { DatabaseName = "t.db", DatabasePath = ls });
            Assert.Empty(Get("SystemUser/GetUsers"));
            var user = new { ID = 1, Status = 0, Address1 = "1 High St" };
            Assert.Equal(1, (int)Call("SQL/InsertRecord", Db("t.db", new { ModelName = "SystemUser", IncomingRecord = user })));
            Assert.Equal("1 High St", Get("SystemUser/GetUsers").Single()["Address1"]);

            // For SelectRecords, Querystring is only a WHERE clause for the model's table, and
            // Parameters binds @ID in it.
            var selected = Call("SQL/SelectRecords", Db("t.db", new { ModelName = "SystemUser", Querystring = "WHERE ID = @ID", Parameters = new Dictionary<string, object> { ["@ID"] = 1 } }));
            Assert.Equal(1, (int)selected.Single()["ID"]);
            // UpdateRecord sets IncomingRecord's columns on the rows matching Parameters and
            // answers the number of rows changed.
            Assert.Equal(1, (int)Call("SQL/UpdateRecord", Db("t.db", new { ModelName = "SystemUser", IncomingRecord = new { Address1 = "2 Low St" }, Parameters = new { ID = 1 } })));
            Assert.Equal("2 Low St", Get("SystemUser/GetUsers").Single()["Address1"]);

            // GetUsers lists only users with Status 0.
            Assert.Equal(1, (int)Call("SQL/ExecuteNonQuery", Db("t.db", new { Querystring = "UPDATE SystemUser SET Status = 1 WHERE ID = @ID", Parameters = new { ID = 1 } })));
            Assert.Empty(Get("SystemUser/GetUsers"));

            Assert.Equal(1, (int)Call("SQL/DeleteRecord", Db("t.db", new { ModelName = "SystemUser", Parameters = new { ID = 1 } })));
            Assert.Empty(Call("SQL/SelectRecords", Db("t.db", new { ModelName = "SystemUser" })));
            // A SQL error comes back as SQLite's message in the reply body, so only the start of
            // the message is checked.
            Assert.StartsWith("near \"SELEC\": syntax error", (string)Call("SQL/ExecuteQuery", Db("t.db", new { Querystring = "SELEC 1" })));
        }

        [Fact]
        public void SqlParametersBindByAtColonOrBareName()
        {
            // The four pairs bind a @ or : placeholder either with a key carrying the same prefix
            // or with the bare name. For (":ID", "ID") the query is SELECT :ID AS ID with key ID,
            // and the single row must hold 7.
            foreach (var (sql, name) in new[] { ("@ID", "@ID"), (":ID", ":ID"), ("@ID", "ID"), (":ID", "ID") })
            {
                var rows = Call("SQL/ExecuteQuery", Db("b.db", new { ModelName = "SystemUser", Querystring = "SELECT " + sql + " AS ID", Parameters = new Dictionary<string, object> { [name] = 7 } }));
                Assert.Equal(7, (int)rows.Single()["ID"]);
            }
        }

        [Fact]
        public void SqlQueryWithoutModelGivesRowsAsDictionaries()
        {
            var rows = Call("SQL/ExecuteQuery", Db("d.db", new
            {
                Querystring = "SELECT 1 AS I, 1.5 AS R, @S AS S, NULL AS N, x'00ff' AS B UNION ALL SELECT 2, 2.5, 'b', 'n', NULL",
                Parameters = new { S = "2024-01-02T03:04:05" }
            }));
            // Without ModelName, each row is an object mapping column names to values. SQL NULL
            // becomes JSON null, and the blob x'00ff', holding bytes 0 and 255, becomes the base64
            // string AP8=.
            Assert.Equal(JToken.Parse("[{'I':1,'R':1.5,'S':'2024-01-02T03:04:05','N':null,'B':'AP8='},{'I':2,'R':2.5,'S':'b','N':'n','B':null}]"), rows, JToken.EqualityComparer);
        }

        [Fact]
        public void StorageServesProfileAndReportAssetFilesWithTheirTypes()
        {
            string p = ls + "/Profiles/C_1/", sp = "Storage/Profiles/C_1/", ra = "Storage/ReportAssets/C_1/";
            // Each file holds its own path as text, so the body shows which file a URL reached.
            // ReportAssets/C_1 maps into Profiles/C_1, 3/4 into Reports/3_4, report.css into the
            // package's www/assets/Reports, and ReportAssets/Data into LocalState's root.
            foreach (var (file, url, type) in new[]
            {
                (p + "Attachments/Property/12/a.jpg", sp + "Attachments/Property/12/a.jpg", "image/jpeg"),
                (p + "Reports/r.json", sp + "Reports/r.json", "application/json"),
                (p + "Alert/al.txt", sp + "Alert/al.txt", "text/plain"),
                (p + "ThirdPartyFiles/d.pdf", sp + "ThirdPartyFiles/d.pdf", "application/pdf"),
                (package + "/www/assets/Reports/report.css", ra + "report.css", "text/css"),
                (p + "JSON_SOURCE.json", ra + "JSON_SOURCE.json", "application/json"),
                (p + "Reports/3_4/Signature1.png", ra + "3/4/Signature1.png", "image/png"),
                (p + "Reports/3_4/JSON_SOURCE.json", ra + "3/4/JSON_SOURCE.json", "application/json"),
                (p + "Attachments/Property/12/a.jpg", ra + "Attachments/Property/12/a.jpg", "image/jpeg"),
                (p + "Reports/t.mrt", ra + "Reports/t.mrt", "application/xml"),
                (ls + "/JSON_SOURCE.json", "ReportAssets/Data/JSON_SOURCE.json", "application/json"),
            })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, file);
                var response = TabletHost.Http.GetAsync(url).Result;
                Assert.Equal((url, type, file), (url, response.Content.Headers.ContentType?.MediaType, response.Content.ReadAsStringAsync().Result));
            }
            // A missing file under a served folder answers 404.
            Assert.Equal(HttpStatusCode.NotFound, TabletHost.Http.GetAsync(sp + "Alert/none.txt").Result.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, TabletHost.Http.GetAsync(sp + "Attachments/Property/12/none.jpg").Result.StatusCode);
        }

        [Fact]
        public void StorageRefusesPathsThatLeaveTheStorageFolder()
        {
            // LocalState's parent holds files the routes must not reach; climbing within LocalState is allowed.
            string parent = Path.GetDirectoryName(ls);
            File.WriteAllText(parent + "/outside.txt", "secret");
            File.WriteAllText(parent + "/JSON_SOURCE.json", "{}");
            File.WriteAllText(ls + "/inside.txt", "inside");

            // Encoded slashes keep each .. inside the path as sent. Three .. from
            // Profiles/C_2/Alert climb Alert, C_2 and Profiles back to LocalState, so inside.txt
            // is served.
            Assert.Equal("inside", TabletHost.Get("Storage/Profiles/C_2/Alert/..%2F..%2F..%2Finside.txt"));
            // Each path ends in LocalState's parent. For example, six .. from
            // Profiles/C_2/Attachments/T/1 climb 1, T, Attachments, C_2, Profiles and LocalState.
            foreach (string path in new[] { "Profiles/C_2/Alert/..%2F..%2F..%2F..%2Foutside.txt", "ReportAssets/..%2F../JSON_SOURCE.json", "Profiles/C_2/Attachments/T/1/..%2F..%2F..%2F..%2F..%2F..%2Foutside.txt" })
            {
                Assert.Equal(HttpStatusCode.NotFound, TabletHost.Http.GetAsync("Storage/" + path).Result.StatusCode);
            }

            // Attachments go to Profiles/<UserFolder>/Attachments/<SourceTable>/<SourceTableID>,
            // so four .. in SourceTable would put folder x in LocalState's parent. The request
            // must be refused with 400, and nothing may be created there.
            var reply = SaveAttachment("UserFolder=C_2&SourceTable=..%2F..%2F..%2F..&SourceTableID=x&AttachmentFile=evil.txt", "evil.txt", new byte[1]);
            Assert.Equal((HttpStatusCode.BadRequest, "Invalid attachment path."), reply);
            Assert.False(Directory.Exists(parent + "/x"));
        }

        [Fact]
        public void SaveAttachmentScalesPhotosButNotFloorPlans()
        {
            byte[] jpeg;
            using (var bitmap = new SKBitmap(2000, 1500))
            {
                bitmap.Erase(SKColors.CornflowerBlue);
                jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray();
            }
            string folder = ls + "/Profiles/C_3/Attachments/Property/20/", query = "UserFolder=C_3&SourceTable=Property&SourceTableID=20&AttachmentFile=";

            // A 2000 by 1500 photo is saved as a 1000 by 750 JPEG, keeping its 4:3 shape. It is
            // stored under the AttachmentFile name p.jpg rather than the upload's name photo.jpg,
            // and the reply is the saved path.
            Assert.Equal(folder + "p.jpg", JToken.Parse(SaveAttachment(query + "p.jpg", "photo.jpg", jpeg).Body));
            using (var codec = SKCodec.Create(folder + "p.jpg"))
            {
                Assert.Equal((1000, 750, SKEncodedImageFormat.Jpeg), (codec.Info.Width, codec.Info.Height, codec.EncodedFormat));
            }
            Assert.Equal(folder + "fp.jpg", JToken.Parse(SaveAttachment(query + "fp.jpg&IsFloorPlan=true", "plan.jpg", jpeg).Body));
            // With IsFloorPlan=true the upload is stored byte for byte.
            Assert.Equal(jpeg, File.ReadAllBytes(folder + "fp.jpg"));
            Assert.Equal((HttpStatusCode.BadRequest, "You need to post at least one file."), SaveAttachment(query + "n.jpg", null, null));
        }

        private static (HttpStatusCode Status, string Body) SaveAttachment(string query, string fileName, byte[] data)
        {
            // The plain field is always sent, so a request without a file is still a multipart
            // form. The raw status and body are returned for the caller to check.
            var content = new MultipartFormDataContent { { new StringContent("1"), "field" } };
            if (fileName != null)
            {
                content.Add(new ByteArrayContent(data), "file", fileName);
            }
            var response = TabletHost.Http.PostAsync("Storage/SaveAttachment?" + query, content).Result;
            return (response.StatusCode, response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void VersionUsersAndOpenPropertyJobsFromTheSelectedDatabase()
        {
            Assert.Equal(typeof(MelvanoDBContext).Assembly.GetName().Version.ToString(), Get("version"));
            // The jobs and users are written directly through the context before the server
            // selects jobs.db.
            using (var db = new MelvanoDBContext(ls + "/jobs.db"))
            {
                db.PropertyJobs.AddRange(new PropertyJob { ID = 1, Status = 0 }, new PropertyJob { ID = 2, Status = 1 }, new PropertyJob { ID = 3, Status = 0 });
                db.SystemUsers.AddRange(new SystemUser { ID = 4, Status = 0, Address1 = "4 Open Rd" }, new SystemUser { ID = 5, Status = 2, Address1 = "5 Shut Rd" });
                db.SaveChanges();
            }
            Call("SQL/SelectDatabase", new { DatabaseName = "jobs.db", DatabasePath = ls });
            // Only rows with Status 0 are listed: jobs 1 and 3 but not 2, and user 4 but not 5.
            Assert.Equal(new[] { 1, 3 }, Get("PropertyJob/GetPropertyJobs").Select(j => (int)j["ID"]).OrderBy(i => i));
            Assert.Equal(new[] { "4 Open Rd" }, Get("SystemUser/GetUsers").Select(u => (string)u["Address1"]));
        }

        [Fact]
        public void CorsHeadersForListedOriginsAndPreflight()
        {
            // A preflight from a listed origin answers 200 with an empty body and echoes that
            // origin. The ms-appx-web origin is echoed on an ordinary GET, and an unlisted origin
            // gets no Allow-Origin header.
            var response = Send(HttpMethod.Options, "SQL/ExecuteQuery", "http://localhost:8100");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("http://localhost:8100", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.Contains("Content-Type", response.Headers.GetValues("Access-Control-Allow-Headers").Single());
            Assert.Equal("POST, GET, DELETE, PUT, OPTIONS", response.Headers.GetValues("Access-Control-Allow-Methods").Single());
            Assert.Equal("", response.Content.ReadAsStringAsync().Result);
            Assert.Equal("ms-appx-web://mobileapp-live.example", Send(HttpMethod.Get, "version", "ms-appx-web://mobileapp-live.example").Headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.False(Send(HttpMethod.Options, "version", "http://elsewhere.example").Headers.Contains("Access-Control-Allow-Origin"));
        }

        private static HttpResponseMessage Send(HttpMethod method, string path, string origin)
        {
            var request = new HttpRequestMessage(method, path);
            request.Headers.Add("Origin", origin);
            return TabletHost.Http.SendAsync(request).Result;
        }

        [Fact]
        public void DataSampleListsTheUsersOfItsUserDatabase()
        {
            // MELVANO_LOCALSTATE sets ApplicationData.LocalFolder, which
            // FileSystem.AppDataDirectory returns, so the page is expected to find the user
            // database below this separate LocalState.
            string localState = Directory.CreateTempSubdirectory("melvano-ds-").FullName + "/LocalState";
            Environment.SetEnvironmentVariable("MELVANO_LOCALSTATE", localState);
            Directory.CreateDirectory(localState + "/Profiles/COMP12345_4034");
            using (var db = new MelvanoDBContext(localState + "/Profiles/COMP12345_4034/Melvano_User.db"))
            {
                db.SystemUsers.AddRange(new SystemUser { ID = 1, Address1 = "1 High St" }, new SystemUser { ID = 2, Address1 = "2 Low St" });
                db.SaveChanges();
            }
            // The context and the variable are restored in finally, so later tests do not run on
            // this page's context or LocalState, even when the assert fails.
            var context = SynchronizationContext.Current;
            try
            {
                UwpPlatform.Init();
                var page = new DataSample();
                UwpPlatform.EnablePlatform(page);
                // The list is read right after SendAppearing, so the page must fill ItemsSource
                // while appearing.
                page.SendAppearing();
                var list = page.FindByName<CollectionView>("blobCollectionView");
                Assert.Equal(new[] { "1 High St", "2 Low St" }, list.ItemsSource.Cast<SystemUser>().Select(u => u.Address1));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
                Environment.SetEnvironmentVariable("MELVANO_LOCALSTATE", null);
            }
        }

        /// <summary>
        /// The remote side on 127.0.0.1: GET answers the file of that path, POST answers "got" (quoted) and the body
        /// </summary>
        private sealed class Remote : IDisposable
        {
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
            public readonly string Url;
            private readonly HttpListener listener = new HttpListener();

            public Remote()
            {
                Url = $"http://127.0.0.1:{TabletHost.FreePort()}/";
                listener.Prefixes.Add(Url);
                listener.Start();
                // Requests are served one at a time on the thread pool until Dispose closes the
                // listener.
                Task.Run(async () =>
                {
                    while (listener.IsListening)
                    {
                        var context = await listener.GetContextAsync();
                        var body = new MemoryStream();
                        context.Request.InputStream.CopyTo(body);
                        // POST answers the UTF-8 text "got", quotes included, followed by the raw
                        // request body. GET answers the bytes stored under the URL's path, such as
                        // /f.txt.
                        byte[] answer = context.Request.HttpMethod == "POST" ? Encoding.UTF8.GetBytes("\"got\"").Concat(body.ToArray()).ToArray() : Files[context.Request.Url.AbsolutePath];
                        context.Response.ContentLength64 = answer.Length;
                        context.Response.OutputStream.Write(answer);
                        context.Response.Close();
                    }
                });
            }

            public void Dispose() => listener.Close();
        }
    }
}

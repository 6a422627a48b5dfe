// Stand-in for the remote sync API (SyncSource.MelvanoAPI): serves the two calls the tablet app makes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyncServer
{
    public static class Program
    {
        private static int uploadCount;

        public static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], out int port) || port < 1 || port > 65535)
            {
                Console.Error.WriteLine("usage: SyncServer <port> <uploadFolder>");
                return 2;
            }
            string uploadFolder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(uploadFolder);

            var listener = new HttpListener();
            string prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(prefix);
            try { listener.Start(); }
            catch (HttpListenerException e) { Console.Error.WriteLine("cannot listen on " + prefix + ": " + e.Message); return 1; }
            Console.WriteLine("SyncServer listening on " + prefix + ", uploads kept in " + uploadFolder);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try { Serve(context, uploadFolder); }
                catch (Exception e)
                {
                    Console.Error.WriteLine("error: " + e.Message);
                    try { Answer(context, 500, "text/plain", "server error: " + e.Message); } catch (Exception) { }
                }
                finally { try { context.Response.Close(); } catch (Exception) { } }
            }
        }

        private static void Serve(HttpListenerContext context, string uploadFolder)
        {
            HttpListenerRequest request = context.Request;
            // RawUrl, not Url: a path starting "//" would otherwise be read as a host name.
            string path = request.RawUrl.Split('?')[0];
            path = Regex.Replace(path, "/{2,}", "/");
            Console.WriteLine(request.HttpMethod + " " + request.RawUrl);

            if (request.HttpMethod == "GET" && Same(path, "/api/AppCenter/GetServerDateTime"))
            {
                Answer(context, 200, "text/plain", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
            }
            else if (request.HttpMethod == "POST" && Same(path, "/Sync/UploadPropertyJob"))
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                    body = reader.ReadToEnd();
                JObject upload;
                try { upload = JObject.Parse(body); }
                catch (JsonException e) { Answer(context, 400, "text/plain", "bad JSON: " + e.Message); return; }

                string jobId = (upload.SelectToken("PropertyJob.ID") as JValue)?.ToString();
                int n = Interlocked.Increment(ref uploadCount);
                string file = Path.Combine(uploadFolder, string.Format("upload-{0:yyyyMMddTHHmmssfff}-{1:D4}-job_{2}-{3}.json",
                    DateTime.UtcNow, n, jobId ?? "none", Guid.NewGuid().ToString("N").Substring(0, 8)));
                File.WriteAllText(file, body);
                Console.WriteLine("  kept " + file);

                var response = new JObject
                {
                    ["Identifier"] = jobId,
                    ["CurrentStatus"] = "Success",
                    ["FailureReason"] = null,
                    ["UpdatedIDs"] = new JObject(),
                    ["PropertyJobItemIDs"] = ItemIDs(upload),
                };
                Answer(context, 200, "application/json", response.ToString(Formatting.None));
            }
            else
            {
                Answer(context, 404, "text/plain", "not found");
            }
        }

        // One entry per row the upload carries: every top-level object, or array of objects, with an ID.
        private static JArray ItemIDs(JObject upload)
        {
            var items = new JArray();
            foreach (JProperty property in upload.Properties())
            {
                var rows = new List<JToken>();
                if (property.Value is JObject) rows.Add(property.Value);
                else if (property.Value is JArray array) rows.AddRange(array);
                foreach (JToken row in rows)
                {
                    if (!(row is JObject obj) || !(obj["ID"] is JValue id) || id.Type != JTokenType.Integer) continue;
                    long value = (long)id;
                    items.Add(new JObject { ["Tablename"] = property.Name, ["Draft"] = value < 0 ? 1 : 0, ["ID"] = value });
                }
            }
            return items;
        }

        private static bool Same(string path, string route)
        {
            return string.Equals(path.TrimEnd('/'), route, StringComparison.OrdinalIgnoreCase);
        }

        private static void Answer(HttpListenerContext context, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}

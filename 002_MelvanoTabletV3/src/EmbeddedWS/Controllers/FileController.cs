/*
 * Exposes file and folder operations, downloads, uploads and log writes to the web view under
 * `/api/FileSystem`. Most POST handlers read the JSON body as a string dictionary, look up fixed
 * key names, and call `System.IO`. They return the resulting path or a status word such as
 * `SUCCESS` or `DONE`. Any exception, including a missing key, comes back as the exception message
 * plus stack trace in the normal response body, so callers must tell success from failure by the
 * content. Download handlers push progress to the page through `HybridApp` scripts, and
 * `WriteFileContent` closes the shared SQLite connections before overwriting a `.db` file.
 */
using EmbedIO;
using EmbedIO.Files;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using System;
using System.IO;
using System.Threading.Tasks;
using Melvano.TabletV3.Utilities;
using System.Collections.Generic;
using System.Net;
using Melvano.TabletV3.Models;
using Melvano.TabletV3.Shared;
using Xamarin.Forms;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Melvano.TabletV3.EmbeddedWS.Controllers
{
    public sealed class FileController : WebApiController
    {
        /// <summary>
        /// Set by each constructor, so it points at the most recently constructed controller.
        /// </summary>
        public static FileController Instance;
        
        public FileController()
        {
            Instance = this;
        }

        /// <summary>
        /// Returns the static path with backslashes turned into forward slashes, e.g. `C:\App\Data`
        /// becomes `C:/App/Data`. These three getters have no catch, so an exception goes to
        /// EmbedIO's error handling instead of the response text.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Get, "/FileSystem/GetStoragePath")]
        public string GetStoragePath()
        {
            return AppLocalServer.BoundFilePath.Replace("\\", "/");
        }

        [Route(EmbedIO.HttpVerbs.Get, "/FileSystem/GetDatabasePath")]
        public string GetDatabasePath()
        {
            return AppLocalServer.BoundDatabasePath.Replace("\\", "/");
        }

        [Route(EmbedIO.HttpVerbs.Get, "/FileSystem/GetInstallationPath")]
        public string GetInstallationPath()
        {
            return AppLocalServer.BoundAppPath.Replace("\\", "/");
        }

        /// <summary>
        /// Expects the keys `SourceFilename` and `DestinationFilename`. An existing destination is
        /// deleted first because `File.Copy` without the overwrite flag throws `IOException` when
        /// the target exists.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/CopyFile")]
        public async Task<String> CopyFile()
		{
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                if(File.Exists(data["DestinationFilename"]))
                {
                    File.Delete(data["DestinationFilename"]);
                }
                File.Copy(data["SourceFilename"], data["DestinationFilename"]);
                resp = data["DestinationFilename"];
            }
            catch (Exception e)
            {
                resp = e.Message + " "+ e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message+ " "+e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Rebuilds the whole tree under the destination. Directories are created first, so empty
        /// subfolders survive and every file copy has its parent folder. Each path keeps its place
        /// relative to the source, e.g. source `/a`, entry `/a/x/f.txt`, destination `/b` gives
        /// `/b/x/f.txt`. Existing files are overwritten.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Get, "/FileSystem/CopyFolder")]
        public async Task<String> CopyFolder(String SourceFoldername, String DestinationFoldername)
        {
            String resp = "";
            try
            {
                Directory.CreateDirectory(DestinationFoldername);
                foreach (string dir in Directory.GetDirectories(SourceFoldername, "*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(Path.Combine(DestinationFoldername, Path.GetRelativePath(SourceFoldername, dir)));
                }
                foreach (string fil in Directory.GetFiles(SourceFoldername, "*", SearchOption.AllDirectories))
                {
                    File.Copy(fil, Path.Combine(DestinationFoldername, Path.GetRelativePath(SourceFoldername, fil)), true);
                }
                resp = DestinationFoldername;
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// `File.GetAttributes` throws for a missing source, which becomes the response text.
        /// Otherwise the Directory flag chooses between `Directory.Move` and `File.Move`. Neither
        /// call overwrites an existing destination.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/MoveFile")]
        public async Task<String> MoveFile()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
              	FileAttributes attr = File.GetAttributes(data["SourceFilename"]);
				if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
				{
					Directory.Move(data["SourceFilename"], data["DestinationFilename"]);
				}
				else {
					File.Move(data["SourceFilename"],data["DestinationFilename"]);
				}
                resp = data["DestinationFilename"];
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Uses the same keys and the same file-or-folder test as `MoveFile`, so both endpoints
        /// behave the same way.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/MoveFolder")]
        public async Task<String> MoveFolder()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
              	FileAttributes attr = File.GetAttributes(data["SourceFilename"]);
				if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
				{
					Directory.Move(data["SourceFilename"], data["DestinationFilename"]);
				}
				else {
					File.Move(data["SourceFilename"],data["DestinationFilename"]);
				}
                resp = data["DestinationFilename"];
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// `CreateDirectory` also creates missing parent folders and succeeds without change when
        /// the folder already exists.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/CreateFolder")]
        public async Task<String> CreateFolder()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                Directory.CreateDirectory(data["FullFoldername"]);
                resp = data["FullFoldername"];
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Lists only files directly inside `FullFoldername`, not subfolders or nested files, and
        /// strips each entry to its file name. An empty folder gives an empty array.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/GetFolderFiles")]
        public async Task<object> GetFolderFilenames()
        {
            Object resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                string[] fils = Directory.GetFiles(data["FullFoldername"]);
                List<string> lstFiles = new List<string>();
                if (fils.Length > 0)
                {
                    foreach (string fil in fils)
                    {
                        lstFiles.Add(Path.GetFileName(fil));
                    }
                }
                resp = lstFiles.ToArray();
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Lists the files directly inside the app data folder, which is the same path
        /// `StartLocalAppServer` stores in `BoundFilePath`.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Get, "/FileSystem/GetRootFolderFiles")]
        public async Task<object> GetRootFolderFiles()
        {
            Object resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                string[] fils = Directory.GetFiles(MelvanoApp.Instance.AppDataFilePath);
                List<string> lstFiles = new List<string>();
                if (fils.Length > 0)
                {
                    foreach (string fil in fils)
                    {
                        lstFiles.Add(Path.GetFileName(fil));
                    }
                }
                resp = lstFiles.ToArray();
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Same listing as `GetFolderFiles`, but it keeps the full paths that `Directory.GetFiles`
        /// returns.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/GetFolderFilesFull")]
        public async Task<object> GetFolderFilesFull()
        {
            Object resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                string[] fils = Directory.GetFiles(data["FullFoldername"]);
                resp = fils;
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Returns a boolean that is true when the path names either a file or a folder. On an
        /// exception it returns a string instead.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/CheckPathExist")]
        public async Task<object> CheckPathExist()
        {
            Object resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                String FileOrFolderPath = data["FileOrFolderPath"];
                resp = File.Exists(FileOrFolderPath) || Directory.Exists(FileOrFolderPath);
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// `File.Delete` does not throw when the file is absent from an existing folder, so that
        /// case still reports `SUCCESS`.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/DeleteFile")]
        public async Task<String> DeleteFile()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                File.Delete(data["FullFilename"]);
                resp = "SUCCESS";
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// `Delete(true)` removes the folder together with all of its files and subfolders.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/DeleteFolder")]
        public async Task<String> DeleteFolder()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                String fullFolderPath = data["FullFolderPath"];
                DirectoryInfo dirInfo = new DirectoryInfo(fullFolderPath);
                dirInfo.Delete(true);
                resp = "SUCCESS";
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Returns the whole file as one string, so the content is read fully into memory.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/ReadFileContent")]
        public async Task<String> ReadFileContent()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                resp = File.ReadAllText(data["FullFilename"]);
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Expects the keys `FullFilename` and `FileContent` and writes the text, replacing any
        /// existing file.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/WriteFileContent")]
        public async Task<String> WriteFileContent()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                // The test is case-sensitive, so `data.db` triggers the close below and `data.DB`
                // does not.
                if (data["FullFilename"].EndsWith(".db"))
                {
					// close any and all open connections 
					foreach (KeyValuePair<string, SQLite.SQLiteConnection> conn in MemoryStorage.OpenDatabases)
					{
						// Every cached connection is closed and disposed, not just the one for
						// this file, so no open connection holds the file while it is replaced.
						conn.Value.Close();
						conn.Value.Dispose();
					}
				    // Clearing the shared map means later database users must open fresh
				    // connections instead of reusing disposed ones.
				    MemoryStorage.OpenDatabases.Clear();
                }
                File.WriteAllText(data["FullFilename"], data["FileContent"]);
                resp = "SUCCESS";
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }

        /// <summary>
        /// Decodes `FileContentB64` and writes the raw bytes. Invalid Base64 raises
        /// `FormatException` before anything is written. Unlike `WriteFileContent`, this does not
        /// close the cached database connections.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/WriteFileData")]
        public async Task<String> WriteFileData()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                Byte[] byts = Convert.FromBase64String(data["FileContentB64"]);
                File.WriteAllBytes(data["FullFilename"], byts);
                resp = "SUCCESS";
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Builds a new `Logger` per call from the caller-supplied instance name and the shared
        /// `BoundFilePath`, then writes one message.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/LogMessage")]
        public async Task<String> LogMessage()
        {
            String resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                String _filePath = AppLocalServer.BoundFilePath;
                String _instanceName = data["Instance"];
                String message = data["Message"];
                Logger log = new Logger(_instanceName, _filePath);
                log.WriteLog(message);
                System.Diagnostics.Debug.WriteLine("LogMessage:SUCCESS");
                resp = "SUCCESS";
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }

            return resp;
        }
        /// <summary>
        /// Downloads synchronously, so the request stays open until the whole file is written. On
        /// success it returns the target path with forward slashes.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/DownloadFile")]
		public async Task<object> DownloadFile()
		{
			String resp = "";
			try
			{
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                string FileUrl = data["FileUrl"];
                string DownloadFilename = data["DownloadFilename"];
				// Clearing `WebRequest.DefaultWebProxy` changes the default proxy for the whole
				// process, not only this client.
				WebRequest.DefaultWebProxy = null;
				WebClient client = new WebClient();
				client.Proxy = null;
				client.DownloadFile(FileUrl, DownloadFilename);
				resp = DownloadFilename.Replace("\\", "/");
			}
			catch (Exception e)
			{
				resp = e.Message + " " + e.StackTrace;
				System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
			}
			return resp;
		}
        /// <summary>
        /// Same inputs and result as `DownloadFile`, but the download is awaited and the two
        /// handlers below report progress to the page while it runs.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/DownloadZip")]
        public async Task<object> DownloadZip()
		{
			String resp = "";
			try
			{
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                string FileUrl = data["FileUrl"];
                string DownloadFilename = data["DownloadFilename"];
				WebRequest.DefaultWebProxy = null;
			
                WebClient client = new WebClient();
                client.Proxy = null;
				client.DownloadProgressChanged += client_DownloadProgressChanged;
				client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
                // `UriKind.Absolute` makes a relative or malformed URL throw `UriFormatException`
                // before any download starts.
                Uri downloadURL = new Uri(FileUrl, UriKind.Absolute);
				await client.DownloadFileTaskAsync(downloadURL, DownloadFilename);
				resp = DownloadFilename.Replace("\\", "/");
			}
			catch (Exception e)
			{
				resp = e.Message + " " + e.StackTrace;
				System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
			}
			return resp;
	    }

        /// <summary>
        /// Extracts the archive into `OutputDirectory` and optionally relocates a database file
        /// from it. The source archive is then deleted, which happens only if every earlier step
        /// succeeded.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/FileSystem/ExtractZip")]
        public async Task<object> ExtractZip()
		{
			String resp = "";
			try
			{
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                string SourceFilename = data["SourceFilename"];
                string OutputDirectory = data["OutputDirectory"];
                string DBName = data["DatabaseName"];
				string DBPath = data["DatabasePath"];

                ZipFileHelper.ExtractB2Zip(SourceFilename, OutputDirectory);
                // move the database to the proper location
                if (DBName.Length > 0) 
                {
                    if (File.Exists(DBPath+ "/" + DBName))
					{
						File.Delete(DBPath + "/" + DBName);
					}
					File.Move(OutputDirectory + "/" + DBName, DBPath + "/" + DBName);					
                }
				File.Delete(SourceFilename);
				resp = "DONE";
			}
			catch (Exception e)
			{
				resp = e.Message + " " + e.StackTrace;
				System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
			}

			return resp;
	    }
		[Route(EmbedIO.HttpVerbs.Post, "/FileSystem/GetFileBasicProperties")]
		public async Task<object> GetFileBasicProperties()
		{
            Object resp = "";
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();
                String file = data["filepath"];
                // `FileInfo` does not require the file to exist, so a missing path yields a
                // default timestamp instead of an exception.
                FileInfo oFileInfo = new FileInfo(file);
                resp = oFileInfo.LastWriteTime.ToString()+","+oFileInfo.Name;
            }
            catch (Exception ex)
            {
                resp = ex.Message + " " + ex.StackTrace;
                System.Diagnostics.Debug.WriteLine(ex.Message + " " + ex.StackTrace);
            }
            return resp;
        }
		/// <summary>
		/// Raised on a `WebClient` worker thread, so the script call is moved to the main thread.
		/// The page gets raw received and total byte counts as stage 11. `TotalBytesToReceive` is
		/// -1 when the server sends no length.
		/// </summary>
		private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(() => {
				double bytesIn = e.BytesReceived;
				double totalBytes = e.TotalBytesToReceive;
				double percentage = bytesIn / totalBytes * 100;
             	HybridApp.Instance.ExecuteScript("AppContext.displayprogress({Stage:11,CurrentStatus:'Downloading Package...',ProgressCurrent:"+bytesIn.ToString()+",ProgressTotal:"+totalBytes.ToString()+"});");
			});
		
		}
		 
		/// <summary>
		/// `e.Error` is not checked, so stage 12 is shown after a failed or cancelled download as
		/// well as a successful one.
		/// </summary>
		private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(() => {
             	HybridApp.Instance.ExecuteScript("AppContext.displayprogress({Stage:12,CurrentStatus:'Opening Package...'});");
			});
		}
		/// <summary>
		/// Reads the body as a dictionary of objects, so `UploadURL` and `FullFilename` are cast to
		/// strings. A missing `Body` becomes an empty dictionary.
		/// </summary>
		[Route(EmbedIO.HttpVerbs.Post, "/FileSystem/UploadFile")]
		public async Task<object> UploadFile()
		{
			String resp = "";
			try
			{
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, Object>>();
                String UploadURL = (String)data["UploadURL"];
                String FullFilename = (String)data["FullFilename"];
                Dictionary<string, Object> Body = (Dictionary<string,Object>)data.GetValueOrDefault("Body") ?? new Dictionary<string, Object>();
                WebRequest.DefaultWebProxy = null;
				WebClient client = new WebClient();

                client.Proxy = null;
				// Building the `Uri` throws `UriFormatException` for a malformed `UploadURL`
				// before any upload is attempted.
				Uri uploadURI = new Uri(UploadURL);
                String[] fileToBeUploaded = { FullFilename };
                Dictionary<string, Object> dataToBeUploaded = ObjectMapper.ObjectToDictionary(Body);

				// `WebAPIManager` sends the single file together with the mapped form fields and
				// returns the remote reply as text.
				String rawresp = WebAPIManager.UploadFilesToRemoteUrl(UploadURL, fileToBeUploaded, dataToBeUploaded);
				// Escapes double quotes in the reply, e.g. `{"ok":1}` becomes `{\"ok\":1}`.
				resp = rawresp.Replace("\"", "\\\"");
			}
			catch (Exception e)
			{
				resp = e.Message + " " + e.StackTrace;
				System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
			}
			return resp;
		}
		[Route(EmbedIO.HttpVerbs.Post, "/FileSystem/ReadSketchMeta")]
		public async Task<object> ReadSketchMeta()
		{
            // Left unassigned here because both the try and catch paths assign it.
            Object resp;
            try
            {
                var data = await HttpContext.GetRequestDataAsync<Dictionary<string, string>>();

                // The `using` block closes the reader, and with it the file, even if
                // deserialization throws. The parsed `SketchMetaVM` is returned as an object and
                // serialized back to the client.
                using (StreamReader r = new StreamReader(data["FullFilename"]))
                {
                    string json = r.ReadToEnd();
                    SketchMetaVM items = JsonConvert.DeserializeObject<SketchMetaVM>(json);
                    resp = items;
                }
            }
            catch (Exception e)
            {
                resp = e.Message + " " + e.StackTrace;
                System.Diagnostics.Debug.WriteLine(e.Message + " " + e.StackTrace);
            }
            return resp;
        }
	}
}

/*
 * Serves stored files over HTTP and accepts attachment uploads. Most GET handlers build a path
 * under AppLocalServer.BoundFilePath from route segments and call IsInsideFolder to confirm that
 * the resolved path stays under the base folder. They then read the whole file into memory and
 * write it to the response, with a content type chosen by TranslateWebContentType. A failed check
 * or a missing file throws a 404. The report-asset handlers start instead from BoundAppPath, or
 * from a UWP base URL, and send certain file names to the user's profile folder. SaveAttachment
 * parses a multipart body and writes the first uploaded file, resizing JPG and PNG images unless
 * they are floor plans.
 */
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using Melvano.TabletV3.Models;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

using Melvano.TabletV3.EmbeddedWS;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using SQLite;
using System.IO;
using System.Linq;

using Melvano.TabletV3.Data;

using Xamarin.Forms;
using Melvano.TabletV3.EmbeddedWS.Controllers;

namespace Melvano.TabletV3.EmbeddedWS.Controllers
{
    public sealed class StorageController : WebApiController
    {
        /// <summary>
        /// Refers to the most recently constructed controller; the constructor overwrites it each
        /// time.
        /// </summary>
        public static StorageController Instance;

        public StorageController()
        {
            Instance = this;
        }


        /// <summary>
        /// Serves a file named relative to BoundFilePath; Filename may contain subfolders, because
        /// IsInsideFolder, not a route pattern, confines it to the base.
        /// </summary>
        public void LoadRootFile(String Filename)
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String path = Filename;
            String expectedfilepath = BaseFilepath + "/" + path;

            // Both conditions must hold: IsInsideFolder rejects paths that resolve outside
            // BaseFilepath, and File.Exists rejects missing files and directories. Either failure
            // produces the same 404.
            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                // An extension that TranslateWebContentType does not list yields a null content
                // type.
                Response.ContentType = TranslateWebContentType(Filename);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        // The file is read into one array sized by casting its long length to int,
                        // then written to the response in a single call.
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Serves an uploaded attachment from the layout that SaveAttachment writes to; for example
        /// UserFolder u1, SourceTable Job, SourceTableID 7 and a.jpg map to
        /// BoundFilePath/Profiles/u1/Attachments/Job/7/a.jpg.
        /// </summary>
        [Route(HttpVerbs.Get, @"/Storage/Profiles/{UserFolder}/Attachments/{SourceTable}/{SourceTableID}/{AttachmentFile}")]
        public void LoadAttachmentFile(string UserFolder, string SourceTable, string SourceTableID, string AttachmentFile)
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String path = @"Profiles/" + UserFolder + "/Attachments/" + SourceTable + "/" + SourceTableID + "/" + AttachmentFile;
            String expectedfilepath = BaseFilepath + "/" + path;

            // Route values are concatenated as received, so this check is what rejects segments
            // such as .. that resolve outside BoundFilePath.
            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(AttachmentFile);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Same lookup as LoadAttachmentFile, with the table folder fixed to Brand and the numeric
        /// BrandID as the subfolder; for example BrandID 5 reads
        /// Profiles/{UserFolder}/Attachments/Brand/5/{AttachmentFile}.
        /// </summary>
        public void LoadAttachmentBrand(string UserFolder, int BrandID, string AttachmentFile)
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String path = @"Profiles/" + UserFolder + "/Attachments/Brand/" + BrandID + "/" + AttachmentFile;
            String expectedfilepath = BaseFilepath + "/" + path;

            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(AttachmentFile);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Serves a file from the user's Reports folder, with the same check, buffering and 404 as
        /// LoadAttachmentFile.
        /// </summary>
        [Route(HttpVerbs.Get, @"/Storage/Profiles/{UserFolder}/Reports/{Filename}")]
        public void LoadReport(string UserFolder, string Filename)
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String path = @"Profiles/" + UserFolder + "/Reports/" + Filename;
            String expectedfilepath = BaseFilepath + "/" + path;

            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(Filename);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Same pattern, for the user's Alert folder.
        /// </summary>
        [Route(HttpVerbs.Get, @"/Storage/Profiles/{UserFolder}/Alert/{Filename}")]
        public void LoadAlertFile(string UserFolder, string Filename)
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String path = @"Profiles/" + UserFolder + "/Alert/" + Filename;
            String expectedfilepath = BaseFilepath + "/" + path;

            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(Filename);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Same pattern, for the user's ThirdPartyFiles folder.
        /// </summary>
        [Route(HttpVerbs.Get, @"/Storage/Profiles/{UserFolder}/ThirdPartyFiles/{Filename}")]
        public void LoadThirdPartyFiles(string UserFolder, string Filename)
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String path = @"Profiles/" + UserFolder + "/ThirdPartyFiles/" + Filename;
            String expectedfilepath = BaseFilepath + "/" + path;

            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(Filename);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Writes an upload into the same Attachments layout that the GET handlers read and returns
        /// the absolute path written. All identifying values come from the query string, and
        /// IsFloorPlan is false when absent.
        /// </summary>
        [Route(HttpVerbs.Post, "/Storage/SaveAttachment")]
        public async Task<string> SaveAttachment([QueryField] string UserFolder, [QueryField] string SourceTable, [QueryField] string SourceTableID, [QueryField] string AttachmentFile, [QueryField] Boolean IsFloorPlan = false)
        {
            // The whole multipart body is parsed before the target path is validated.
            var parser = await HttpMultipartParser.MultipartFormDataParser.ParseAsync(Request.InputStream);

            var anyFileUploaded = false;

            string basePath = AppLocalServer.BoundFilePath;
            String FilePath = @"Profiles/" + UserFolder + "/Attachments/" + SourceTable + "/" + SourceTableID + "/" + AttachmentFile;
            string expectedfilepath = basePath + @"/" + FilePath;

            #region Save File

            try
            {
                // Thrown inside the try, so the catch logs it and rethrows it unchanged.
                if (!IsInsideFolder(basePath, expectedfilepath))
                    throw HttpException.BadRequest("Invalid attachment path.");

                // Only Files[0] is written; any further posted files are ignored.
                if (parser.Files.Count > 0)
                {
                    // some file(s) were uploaded, let's store them into the current user's folder
                    anyFileUploaded = true;
                    // CreateDirectory builds every missing level, such as a new SourceTableID
                    // folder, which File.Create would not do.
                    var folderPath = Path.GetDirectoryName(expectedfilepath);

                    if (!Directory.Exists(folderPath))
                    {
                        Debug.WriteLine("Profile Attachment Directory created");
                        Directory.CreateDirectory(folderPath);
                    }

                    // File.Create truncates an existing file of the same name, so a re-upload
                    // replaces the attachment; this happens before the image data is read or
                    // resized.
                    using (var outputFile = File.Create(expectedfilepath))
                    {
                        // Save logic

                        if ((expectedfilepath.ToLower().EndsWith(".jpg")) || (expectedfilepath.ToLower().EndsWith(".png")))
                        {
                            // Only target names ending in .jpg or .png, in any case, are buffered
                            // and passed through resizing; every other extension is streamed
                            // straight into the file.
                            using (MemoryStream ms = new MemoryStream())
                            {
                                parser.Files[0].Data.CopyTo(ms);
                                Byte[] imgData = ms.ToArray();

                                // The resizer is resolved at runtime through Xamarin
                                // DependencyService.
                                var imageResize = DependencyService.Get<IBaseAppUtilities>();

                                // Floor plans keep their original bytes; other images go to
                                // ResizeImage with 1000 and 1000 as the size arguments, and its
                                // output is what gets saved.
                                var resizedData = (IsFloorPlan == false) ? await imageResize.ResizeImage(imgData, 1000, 1000) : imgData;

                                MemoryStream rms = new MemoryStream(resizedData);
                                rms.CopyTo(outputFile);
                            }
                        }
                        else
                        {
                            parser.Files[0].Data.CopyTo(outputFile);
                        }

                    }
                }

                // Still false only when the multipart body held zero files, which becomes a 400.
                if (!anyFileUploaded)
                    throw HttpException.BadRequest("You need to post at least one file.");

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                // A bare throw keeps the original exception, so HttpException status codes such as
                // 400 still reach EmbedIO after logging.
                throw;
            }

            // The result is a server file path, not a URL.
            return expectedfilepath;
            #endregion
        }


        /// <summary>
        /// Serves shared report assets from assets/Reports under the app path; UserFolder matters
        /// only for names containing JSON_SOURCE.json. This route has two segments after
        /// ReportAssets, which sets it apart from the longer ReportAssets routes below.
        /// </summary>
        [Route(HttpVerbs.Get, @"/Storage/ReportAssets/{UserFolder}/{Filename}")]
        public void LoadReportAsset(string UserFolder, string Filename)
        {
            String BaseFilepath = AppLocalServer.BoundAppPath;

            try
            {
                // On UWP the base comes from IBaseUrl.GetAbsolute; if that lookup throws, the
                // empty catch leaves BoundAppPath in place.
                if (Device.RuntimePlatform == Device.UWP)
                {
                    BaseFilepath = DependencyService.Get<IBaseUrl>().GetAbsolute();
                }
            }
            catch (Exception)
            {
            }

            String path = @"assets/Reports/" + Filename;
            String expectedfilepath = BaseFilepath + "/" + path;
            
            // A substring match, so any name containing JSON_SOURCE.json is read from the user's
            // profile folder instead; UserFolder u1 gives
            // BoundFilePath/Profiles/u1/JSON_SOURCE.json. BaseFilepath is reset too, so the
            // containment check uses the new root.
            if (Filename.Contains("JSON_SOURCE.json"))
            {
                BaseFilepath = AppLocalServer.BoundFilePath;
                expectedfilepath = BaseFilepath + "/Profiles/" + UserFolder + "/" + Filename;
            }

            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(Filename);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Serves report assets tied to a PJId and TempId pair: plain assets come from
        /// assets/Reports, as in the two-segment overload, while signature and JSON source files
        /// come from Profiles/{UserFolder}/Reports/{PJId}_{TempId}/ under BoundFilePath.
        /// </summary>
        [Route(HttpVerbs.Get, @"/Storage/ReportAssets/{UserFolder}/{PJId}/{TempId}/{Filename}")]
        public void LoadReportAsset(string UserFolder, string Filename, int? PJId, int? TempId)
        {
            String BaseFilepath = AppLocalServer.BoundAppPath;

            try
            {
                // Signature files skip the UWP base lookup because they are later read from
                // BoundFilePath.
                if ((Device.RuntimePlatform == Device.UWP) && (Filename.Contains("Signature") == false))
                {
                    BaseFilepath = DependencyService.Get<IBaseUrl>().GetAbsolute();
                }
            }
            catch (Exception)
            {
            }

            String path = @"assets/Reports/" + Filename;
            String expectedfilepath = BaseFilepath + "/" + path;
            
            // Contains is case-sensitive, so this matches Signature1.png but not
            // SIGNATURE_SOURCE.json, which has its own branch. With PJId 12 and TempId 3 the
            // folder is Reports/12_3/; a null PJId or TempId formats as an empty string, giving
            // 12_ for example.
            if (Filename.Contains("Signature"))
            {
                BaseFilepath = AppLocalServer.BoundFilePath;
                expectedfilepath = BaseFilepath + string.Format(@"/Profiles/" + UserFolder + @"/Reports/{0}_{1}/", PJId, TempId) + Filename;
            }

            // All three branches build the same path, so when more than one matches the result is
            // unchanged.
            if (Filename.Contains("JSON_SOURCE.json"))
            {
                BaseFilepath = AppLocalServer.BoundFilePath;
                expectedfilepath = BaseFilepath + string.Format(@"/Profiles/" + UserFolder + @"/Reports/{0}_{1}/", PJId, TempId) + Filename;
            }
            if (Filename.Contains("SIGNATURE_SOURCE.json"))
            { 
                BaseFilepath = AppLocalServer.BoundFilePath; 
                expectedfilepath = BaseFilepath + string.Format(@"/Profiles/" + UserFolder + @"/Reports/{0}_{1}/", PJId, TempId) + Filename; 
            }

            // Each branch reassigns BaseFilepath together with expectedfilepath, so the check
            // always compares against the root actually in use.
            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(Filename);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Serves an attachment under the ReportAssets prefix; the lookup under BoundFilePath is
        /// the same as in LoadAttachmentFile.
        /// </summary>
        [Route(HttpVerbs.Get, @"/Storage/ReportAssets/{UserFolder}/Attachments/{SourceTable}/{SourceTableID}/{AttachmentFile}")]
        public void LoadReportAttachmentFile(string UserFolder, string SourceTable, string SourceTableID, string AttachmentFile)
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String path = @"Profiles/" + UserFolder + "/Attachments/" + SourceTable + "/" + SourceTableID + "/" + AttachmentFile;
            String expectedfilepath = BaseFilepath + "/" + path;

            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(AttachmentFile);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }

        /// <summary>
        /// Serves a file from the user's Reports folder under the ReportAssets prefix; the lookup
        /// is the same as in LoadReport.
        /// </summary>
        [Route(HttpVerbs.Get, @"/Storage/ReportAssets/{UserFolder}/Reports/{Filename}")]
        public void LoadReportTemplateFile(string UserFolder, string Filename)
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String path = @"Profiles/" + UserFolder + "/Reports/" + Filename;
            String expectedfilepath = BaseFilepath + "/" + path;

            if (IsInsideFolder(BaseFilepath, expectedfilepath) && File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(Filename);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }


        /// <summary>
        /// Serves JSON_SOURCE.json from the root of BoundFilePath. The path takes no request input,
        /// so only its existence is checked, and the .json extension of the full path gives
        /// application/json.
        /// </summary>
        [Route(HttpVerbs.Get, @"/ReportAssets/Data/JSON_SOURCE.json")]
        public void LoadJsonSource()
        {
            String BaseFilepath = AppLocalServer.BoundFilePath;

            String expectedfilepath = BaseFilepath + "/JSON_SOURCE.json";

            if (File.Exists(expectedfilepath))
            {
                Response.ContentType = TranslateWebContentType(expectedfilepath);

                using (var stream = HttpContext.OpenResponseStream())
                {
                    long _Length;
                    using (FileStream fs = new FileStream(expectedfilepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        _Length = fs.Length;
                        byte[] bufBuild = new byte[(int)_Length];
                        fs.Read(bufBuild, 0, (int)_Length);
                        fs.Close();
                        stream.Write(bufBuild, 0, (int)_Length);
                    }


                }
            }
            else
            {
                throw HttpException.NotFound("File not Found!!");
            }
        }


        /// <summary>
        /// Resolves both paths with Path.GetFullPath, which collapses . and .. segments, then
        /// requires the file path to start with the base plus a trailing separator. For base /data
        /// and file /data/Profiles/../../etc/x these become /data/ and /etc/x, so the result is
        /// false; the trailing separator also stops /data2/x from matching /data. The comparison is
        /// ordinal and so case-sensitive, and any exception gives false.
        /// </summary>
        private static bool IsInsideFolder(String BaseFolder, String FilePath)
        {
            try
            {
                String root = Path.GetFullPath(BaseFolder + "/");
                String full = Path.GetFullPath(FilePath);
                return full.StartsWith(root, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Maps the lower-cased extension to a MIME type, so .JPG and .jpeg both give image/jpeg;
        /// an extension that is not listed, or no extension, returns null.
        /// </summary>
        private String TranslateWebContentType(String Filename)
        {
            String contentType = null;

            switch (System.IO.Path.GetExtension(Filename).ToLower())
            {
                case @".jpg":
                case @".jpeg":
                    contentType = @"image/jpeg";
                    break;
                case @".gif":
                    contentType = @"image/gif";
                    break;
                case @".png":
                    contentType = @"image/png";
                    break;
                case @".json":
                    contentType = @"application/json";
                    break;
                case @".js":
                    contentType = @"text/javascript";
                    break;
                case @".css":
                    contentType = @"text/css";
                    break;
                case @".pdf":
                    contentType = @"application/pdf";
                    break;
                case @".txt":
                    contentType = @"text/plain";
                    break;
                case @".html":
                    contentType = @"text/html";
                    break;
                case @".mrt":
                    contentType = @"application/xml";
                    break;
            }

            return contentType;
        }
    }
}

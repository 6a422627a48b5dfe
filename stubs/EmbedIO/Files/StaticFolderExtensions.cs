// Replacement (stand-in) for EmbedIO's static file serving (WithStaticFolder), written from AppLocalServer in 002.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace EmbedIO.Files
{
    public static class StaticFolderExtensions
    {
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            [".html"] = "text/html", [".htm"] = "text/html", [".js"] = "text/javascript", [".css"] = "text/css",
            [".json"] = "application/json", [".png"] = "image/png", [".jpg"] = "image/jpeg", [".jpeg"] = "image/jpeg",
            [".gif"] = "image/gif", [".svg"] = "image/svg+xml", [".ico"] = "image/x-icon", [".txt"] = "text/plain",
            [".woff"] = "font/woff", [".woff2"] = "font/woff2", [".ttf"] = "font/ttf",
        };

        /// <summary>GET requests under urlPath that nothing before took get the file of that name under
        /// folder; a missing file, or a folder that doesn't exist, leaves the request unanswered (404).
        /// isImmutable is accepted and not used.</summary>
        public static WebServer WithStaticFolder(this WebServer server, string urlPath, string folder, bool isImmutable)
        {
            var prefix = urlPath.EndsWith("/") ? urlPath : urlPath + "/";
            return server.AddHandler(async context =>
            {
                var path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod != "GET" || !path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    return false;
                string file;
                try
                {
                    if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return false;
                    var root = Path.GetFullPath(folder).TrimEnd('/') + "/";
                    file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path.Substring(prefix.Length))));
                    // This stub leaves a path that names a folder unanswered. EmbedIO's file
                    // module would serve that folder's index.html default document.
                    if (!file.StartsWith(root, StringComparison.Ordinal) || !File.Exists(file)) return false;
                }
                catch (Exception)
                {
                    return false;
                }
                context.Response.ContentType = ContentTypes.TryGetValue(Path.GetExtension(file), out var type) ? type : "application/octet-stream";
                using var input = File.OpenRead(file);
                context.Response.ContentLength64 = input.Length;
                await input.CopyToAsync(context.OpenResponseStream()).ConfigureAwait(false);
                return true;
            });
        }
    }
}

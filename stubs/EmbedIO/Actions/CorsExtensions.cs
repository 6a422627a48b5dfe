// Replacement (stand-in) for EmbedIO's CORS handling (WithCors), written from AppLocalServer in 002.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EmbedIO.Actions
{
    public static class CorsExtensions
    {
        /// <summary>A request whose Origin is in the comma-separated list gets the Access-Control-Allow-*
        /// headers; an OPTIONS preflight is answered here with no body.</summary>
        public static WebServer WithCors(this WebServer server, string origins, string headers, string methods)
        {
            var allowed = origins.Split(',').Select(o => o.Trim()).Where(o => o.Length > 0).ToArray();
            return server.AddHandler(context =>
            {
                var origin = context.Request.Headers["Origin"];
                if (origin != null && allowed.Contains(origin, StringComparer.OrdinalIgnoreCase))
                {
                    context.Response.AddHeader("Access-Control-Allow-Origin", origin);
                    context.Response.AddHeader("Access-Control-Allow-Headers", headers);
                    context.Response.AddHeader("Access-Control-Allow-Methods", methods);
                }
                if (context.Request.HttpMethod != "OPTIONS") return Task.FromResult(false);
                context.Response.StatusCode = 200;
                context.Response.ContentLength64 = 0;
                return Task.FromResult(true);
            });
        }
    }
}

// Replacement (stand-in) for EmbedIO's HTTP context, HttpException and HttpVerbs, written from the callers in 002's EmbeddedWS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EmbedIO
{
    /// <summary>
    /// This stub has only Get and Post. EmbedIO's HttpVerbs also has Any, Delete, Head, Options,
    /// Patch and Put.
    /// </summary>
    public enum HttpVerbs { Get, Post }

    public class HttpException : Exception
    {
        public HttpException(int statusCode, string message = null) : base(message) => StatusCode = statusCode;
        public int StatusCode { get; }
        public static HttpException NotFound(string message = null) => new HttpException(404, message ?? "Not Found");
        public static HttpException BadRequest(string message = null) => new HttpException(400, message ?? "Bad Request");
    }

    /// <summary>One request and its response.</summary>
    public sealed class HttpContext
    {
        internal HttpContext(HttpListenerContext context)
        {
            Request = context.Request;
            Response = context.Response;
        }

        /// <summary>
        /// Request and Response are the raw HttpListener objects in this stub. EmbedIO exposes its
        /// own IHttpRequest and IHttpResponse here instead.
        /// </summary>
        public HttpListenerRequest Request { get; }
        public HttpListenerResponse Response { get; }
        internal bool ResponseStreamOpened { get; private set; }

        /// <summary>The response body; once opened, nothing else is written by the server.</summary>
        public Stream OpenResponseStream()
        {
            ResponseStreamOpened = true;
            return Response.OutputStream;
        }

        /// <summary>The request body read as JSON into T; values typed object become
        /// Dictionary&lt;string, object&gt;, List&lt;object&gt; or plain values; an empty body gives default.</summary>
        public async Task<T> GetRequestDataAsync<T>()
        {
            string text;
            using (var reader = new StreamReader(Request.InputStream, Encoding.UTF8))
                text = await reader.ReadToEndAsync().ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(text)) return default;
            var serializer = JsonSerializer.Create(new JsonSerializerSettings
            {
                DateParseHandling = DateParseHandling.None,
                Converters = { new PlainObjectConverter() },
            });
            using var json = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None };
            return serializer.Deserialize<T>(json);
        }

        private sealed class PlainObjectConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => objectType == typeof(object);
            public override bool CanWrite => false;

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
                => ToPlain(JToken.Load(reader));

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
                => throw new NotSupportedException();

            private static object ToPlain(JToken token)
            {
                switch (token)
                {
                    case JObject o: return o.Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                    case JArray a: return a.Select(ToPlain).ToList();
                    case JValue v: return v.Value;
                    default: return null;
                }
            }
        }
    }
}

/*
 * Sends HTTP requests through one static HttpClient with proxy use turned off, and returns each
 * response body as text. Request and UploadFilesToRemoteUrl both end in Send. Send blocks the
 * calling thread until the body is read. The status code is not checked, so an error response's
 * body is returned like any other.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace Melvano.TabletV3.Utilities
{
    public static class WebAPIManager
    {
        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseProxy = false });

        /// <summary>
        /// Sends the body with the given method and content type and returns the response text
        /// </summary>
        public static string Request(string url, string body, string method, string contentType)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null)
            {
                request.Content = new StringContent(body, Encoding.UTF8, contentType);
            }
            return Send(request);
        }

        /// <summary>
        /// Posts the files and fields as multipart/form-data and returns the response text
        /// </summary>
        public static string UploadFilesToRemoteUrl(string url, string[] files, Dictionary<string, object> fields)
        {
            var content = new MultipartFormDataContent();
            foreach (var field in fields)
            {
                // A null field value is sent as an empty string.
                content.Add(new StringContent(field.Value?.ToString() ?? ""), field.Key);
            }
            foreach (var file in files)
            {
                // Every file goes under the same form name "file", labelled with its file name
                // without folders. Each file is read fully into memory first.
                content.Add(new ByteArrayContent(File.ReadAllBytes(file)), "file", Path.GetFileName(file));
            }
            return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = content });
        }

        private static string Send(HttpRequestMessage request)
        {
            using (var response = Client.Send(request))
            {
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }
}

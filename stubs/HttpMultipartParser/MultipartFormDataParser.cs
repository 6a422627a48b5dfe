// Replacement (stand-in) for the HttpMultipartParser package, written from StorageController.SaveAttachment in 002.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace HttpMultipartParser
{
    /// <summary>
    /// MultipartFormDataParser.ParseAsync buffers the whole stream in memory, takes its first line
    /// as the boundary, and splits the body wherever CRLF is followed by that boundary. A part
    /// whose Content-Disposition has a filename becomes a FilePart over its own copy of the bytes,
    /// and any other part becomes a ParameterPart whose value is decoded as UTF-8. Parsing stops
    /// without error at the closing boundary or at the first part it cannot split, keeping the
    /// parts read so far.
    /// </summary>
    public class FilePart
    {
        public string Name { get; internal set; }
        public string FileName { get; internal set; }
        public string ContentType { get; internal set; }
        public Stream Data { get; internal set; }
    }

    public class ParameterPart
    {
        public string Name { get; internal set; }
        public string Value { get; internal set; }
    }

    /// <summary>The files and fields of a multipart/form-data body; the boundary is the body's first line.</summary>
    public class MultipartFormDataParser
    {
        public List<FilePart> Files { get; } = new List<FilePart>();
        public List<ParameterPart> Parameters { get; } = new List<ParameterPart>();

        public static async Task<MultipartFormDataParser> ParseAsync(Stream stream)
        {
            var buffer = new MemoryStream();
            await stream.CopyToAsync(buffer).ConfigureAwait(false);
            var parser = new MultipartFormDataParser();
            parser.Parse(buffer.ToArray());
            return parser;
        }

        private static readonly byte[] CrLf = { (byte)'\r', (byte)'\n' };
        private static readonly byte[] HeaderEnd = { (byte)'\r', (byte)'\n', (byte)'\r', (byte)'\n' };

        private void Parse(byte[] body)
        {
            var span = new ReadOnlySpan<byte>(body);
            var firstLineEnd = span.IndexOf(CrLf);
            if (firstLineEnd < 0) return;
            var boundaryLine = Encoding.ASCII.GetString(body, 0, firstLineEnd).TrimEnd();
            var delimiter = Encoding.ASCII.GetBytes("\r\n" + boundaryLine);
            var pos = firstLineEnd + 2;
            while (pos < body.Length)
            {
                // Headers end at an empty line (a part with no headers starts with it).
                int contentStart;
                string headerText;
                if (span.Slice(pos).StartsWith(CrLf))
                {
                    headerText = "";
                    contentStart = pos + 2;
                }
                else
                {
                    var headerEnd = span.Slice(pos).IndexOf(HeaderEnd);
                    if (headerEnd < 0) return;
                    headerText = Encoding.UTF8.GetString(body, pos, headerEnd);
                    contentStart = pos + headerEnd + 4;
                }
                var contentLength = span.Slice(contentStart).IndexOf(delimiter);
                if (contentLength < 0) return;
                AddPart(headerText, body, contentStart, contentLength);

                pos = contentStart + contentLength + delimiter.Length;
                if (span.Slice(pos).StartsWith(new[] { (byte)'-', (byte)'-' })) return; // closing boundary
                var lineEnd = span.Slice(pos).IndexOf(CrLf);
                if (lineEnd < 0) return;
                pos += lineEnd + 2;
            }
        }

        private void AddPart(string headerText, byte[] body, int start, int length)
        {
            string name = null, fileName = null, contentType = null;
            foreach (var line in headerText.Split("\r\n"))
            {
                var colon = line.IndexOf(':');
                if (colon < 0) continue;
                var header = line.Substring(0, colon).Trim();
                var value = line.Substring(colon + 1).Trim();
                if (header.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    contentType = value;
                else if (header.Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var item in value.Split(';'))
                    {
                        var eq = item.IndexOf('=');
                        if (eq < 0) continue;
                        var key = item.Substring(0, eq).Trim();
                        var v = item.Substring(eq + 1).Trim().Trim('"');
                        if (key.Equals("name", StringComparison.OrdinalIgnoreCase)) name = v;
                        else if (key.Equals("filename", StringComparison.OrdinalIgnoreCase)) fileName = v;
                    }
                }
            }
            if (fileName != null)
            {
                var data = new byte[length];
                Array.Copy(body, start, data, 0, length);
                Files.Add(new FilePart { Name = name, FileName = fileName, ContentType = contentType, Data = new MemoryStream(data) });
            }
            else
            {
                Parameters.Add(new ParameterPart { Name = name, Value = Encoding.UTF8.GetString(body, start, length) });
            }
        }
    }
}

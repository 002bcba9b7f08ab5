// Stand-in for the OCR server, which can't be had here; the recognition itself is not rebuilt.
// Only what OCRClientHelper calls: "login" takes the JSON id/pw body; "ocr/editor" and
// "detectron/editor" check the token, hashdata (SHA-256 of the uploaded file) and author headers
// and the "data" and "atchmnfl" parts, and answer with a document of the requested result type
// (the uploaded PDF, or a zip holding it) and its own hashdata header. A failed check is answered
// as text/html with the reason. It listens on the address it is given, on 127.0.0.1.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public sealed class OcrServer : HttpStub
    {
        public OcrServer(string address) : base(address)
        {
        }

        protected override void Handle(HttpListenerContext context)
        {
            string refusal = Handle(context.Request, context.Response);
            if (refusal != null)
                Send(context.Response, "text/html", Encoding.UTF8.GetBytes(refusal));
        }

        /// <summary>Answers the request, or returns why it is refused.</summary>
        private static string Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            byte[] body = ReadBody(request);
            string path = request.Url.AbsolutePath.Trim('/');
            if (request.HttpMethod != "POST")
                return "POST only";
            if (path == "login")
            {
                JObject login = JObject.Parse(Encoding.UTF8.GetString(body));
                if (string.IsNullOrEmpty((string)login["id"]) || string.IsNullOrEmpty((string)login["pw"]))
                    return "id and pw are required";
                Send(response, "text/html", Encoding.UTF8.GetBytes("login ok"));
                return null;
            }
            if (path != "ocr/editor" && path != "detectron/editor")
                return "unknown request " + path;
            if (string.IsNullOrEmpty(request.Headers["token"]))
                return "token is missing";
            if (string.IsNullOrEmpty(request.Headers["author"]))
                return "author is missing";
            var parts = Multipart.Read(request.ContentType, body);
            if (!parts.ContainsKey("data") || !parts.ContainsKey("atchmnfl"))
                return "the data and atchmnfl parts are required";
            byte[] file = parts["atchmnfl"].Item2;
            if (request.Headers["hashdata"] != Hash(file))
                return "hashdata does not match the file";
            string resultType = (string)JObject.Parse(Encoding.UTF8.GetString(parts["data"].Item2))["resultTy"];
            if (resultType == "pdf" && path == "ocr/editor")
            {
                Send(response, "application/pdf", file);
                return null;
            }
            if (resultType == "zip" && path == "detectron/editor")
            {
                using (var zipped = new MemoryStream())
                {
                    using (var zip = new ZipArchive(zipped, ZipArchiveMode.Create, true))
                    using (Stream entry = zip.CreateEntry("atchmnfl.pdf").Open())
                        entry.Write(file, 0, file.Length);
                    Send(response, "application/zip", zipped.ToArray());
                }
                return null;
            }
            return "result type " + resultType + " is not served by " + path;
        }

        private static void Send(HttpListenerResponse response, string contentType, byte[] data)
        {
            response.ContentType = contentType;
            if (contentType.StartsWith("application/"))
                response.Headers["hashdata"] = Hash(data);
            response.OutputStream.Write(data, 0, data.Length);
        }

        private static string Hash(byte[] data)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(data).Select(x => x.ToString("x2")));
        }
    }
}

// Stand-in for the cloud server, which can't be had here: only the endpoints that
// CloudClientHelper calls, in the forms it sends them, with documents and their xfdf and
// bookmark side files kept in memory. Every call needs a Bearer token; an unknown fileId is
// refused with a non-ACK answer (404 for a download). It listens on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Stubs
{
    public sealed class CloudServer : HttpStub
    {
        private class Document
        {
            public string Name;
            public byte[] Data;
            public readonly Dictionary<string, byte[]> SideFiles = new Dictionary<string, byte[]>();
        }

        private readonly Dictionary<string, Document> _documents = new Dictionary<string, Document>();
        private int _nextId = 1;

        /// <summary>The address to give the client, "http://127.0.0.1:port".</summary>
        public string Address { get; }

        public CloudServer() : this(FreeAddress())
        {
        }

        private CloudServer(string address) : base(address + "/")
        {
            Address = address;
        }

        public byte[] DocumentData(string fileId)
        {
            lock (_documents)
                return _documents[fileId].Data;
        }

        protected override void Handle(HttpListenerContext context)
        {
            lock (_documents)
                Handle(context.Request, context.Response);
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string auth = request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || auth.Length == "Bearer ".Length)
            {
                response.StatusCode = 401;
                return;
            }
            byte[] body = ReadBody(request);
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            if (path.Length != 3 || path[0] != "api")
            {
                response.StatusCode = 404;
                return;
            }
            string kind = path[1], action = path[2];
            string fileId = request.QueryString["fileId"];
            Document document = null;

            if (request.HttpMethod == "POST" && kind == "cloud" && action == "upload")
            {
                var part = Multipart.Read(request.ContentType, body).Values.First();
                fileId = (_nextId++).ToString();
                document = new Document { Name = part.Item1, Data = part.Item2 };
                _documents[fileId] = document;
                Answer(response, new { result = "ACK", files = new[] { new { fileId, name = document.Name } } });
                return;
            }
            if (kind == "xfdf" || kind == "bookmark")
            {
                if (action == "delete")
                    fileId = Encoding.UTF8.GetString(body).Split('&').Where(x => x.StartsWith("fileId="))
                        .Select(x => Uri.UnescapeDataString(x.Substring("fileId=".Length))).FirstOrDefault();
                if (fileId == null || !_documents.TryGetValue(fileId, out document))
                {
                    if (action == "download")
                        response.StatusCode = 404;
                    else
                        Answer(response, new { result = "NACK", errorDescription = "unknown fileId" });
                    return;
                }
                if (request.HttpMethod == "POST" && action == "upload")
                {
                    document.SideFiles[kind] = Multipart.Read(request.ContentType, body).Values.First().Item2;
                    Answer(response, new { result = "ACK", files = new[] { new { fileId, name = document.Name } } });
                    return;
                }
                if (request.HttpMethod == "GET" && action == "download")
                {
                    byte[] data;
                    if (!document.SideFiles.TryGetValue(kind, out data))
                    {
                        response.StatusCode = 404;
                        return;
                    }
                    response.ContentType = "application/octet-stream";
                    response.OutputStream.Write(data, 0, data.Length);
                    return;
                }
                if (request.HttpMethod == "POST" && action == "delete")
                {
                    if (document.SideFiles.Remove(kind))
                        Answer(response, new { result = "ACK" });
                    else
                        Answer(response, new { result = "NACK", errorDescription = "no " + kind + " for this fileId" });
                    return;
                }
            }
            if (request.HttpMethod == "POST" && kind == "cloud" && action == "replace")
            {
                if (fileId == null || !_documents.TryGetValue(fileId, out document))
                {
                    Answer(response, new { result = "NACK", errorDescription = "unknown fileId" });
                    return;
                }
                var part = Multipart.Read(request.ContentType, body).Values.First();
                document.Name = part.Item1;
                document.Data = part.Item2;
                Answer(response, new { result = "ACK", files = new[] { new { fileId, name = document.Name } } });
                return;
            }
            response.StatusCode = 404;
        }

        private static void Answer(HttpListenerResponse response, object answer)
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            response.ContentType = "application/json";
            response.OutputStream.Write(data, 0, data.Length);
        }
    }
}

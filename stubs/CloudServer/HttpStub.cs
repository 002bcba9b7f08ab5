// Part of the server stand-ins (the OCR stand-in uses it too): an HttpListener that hands each request to the stand-in.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Stubs
{
    public abstract class HttpStub : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>address is "http://127.0.0.1:port/".</summary>
        protected HttpStub(string address)
        {
            _listener.Prefixes.Add(address);
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        /// <summary>"http://127.0.0.1:port" with a port that is free now.</summary>
        public static string FreeAddress()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port;
        }

        protected static byte[] ReadBody(HttpListenerRequest request)
        {
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        protected abstract void Handle(HttpListenerContext context);

        public void Dispose()
        {
            _listener.Close();
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(ar);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception e) when (e is ObjectDisposedException || e is HttpListenerException)
            {
                return;
            }
            using (context.Response)
            {
                // Each answer closes its connection, so no client keeps one to a stand-in that a
                // test has stopped.
                context.Response.KeepAlive = false;
                Handle(context);
            }
        }
    }
}

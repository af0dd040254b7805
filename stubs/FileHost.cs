// Stand-in for the setup repository's file host, used only by the tests: serves the files of one
// folder over HTTP on 127.0.0.1 at a free port, and answers 404 for a file that the folder lacks.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Install_BillardSetup.Stubs
{
    public sealed class FileHost : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        public string Url { get; }

        public FileHost(string folder)
        {
            this.folder = folder;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                if (File.Exists(file))
                {
                    byte[] data = File.ReadAllBytes(file);
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}

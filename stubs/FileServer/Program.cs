// Stand-in for the game file server (files.gamehub.example), which cannot be had here: serves a folder
// (www beside this program unless another is given) over HTTPS on 127.0.0.1 at the port given, as the
// target of an HTTP proxy: each CONNECT is answered with TLS under files.gamehub.example.pfx (a
// self-signed certificate made for this stand-in, beside this program), and each GET inside it by the
// request's path alone.
// Usage: FileServer.exe PORT [FOLDER]
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace FileServer
{
    public static class Program
    {
        public static readonly X509Certificate2 Certificate = new X509Certificate2(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files.gamehub.example.pfx"), string.Empty);

        public static void Main(string[] args)
        {
            var root = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");
            var listener = Start(int.Parse(args[0]), root);
            Console.WriteLine($"Serving {root} through the proxy http://{listener.LocalEndpoint}/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static TcpListener Start(int port, string root)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            var folder = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar);
            Task.Run(async () =>
            {
                while (true)
                {
                    var client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(client, folder));
                }
            });
            return listener;
        }

        private static void Serve(TcpClient client, string root)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                if (ReadRequest(stream)[0] != "CONNECT")
                {
                    Answer(stream, "405 Method Not Allowed", new byte[0], false);
                    return;
                }

                var established = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection Established\r\n\r\n");
                stream.Write(established, 0, established.Length);
                using (var tls = new SslStream(stream))
                {
                    tls.AuthenticateAsServer(Certificate);
                    Serve(tls, root);
                }
            }
        }

        private static string[] ReadRequest(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var request = (reader.ReadLine() ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            return request;
        }

        private static void Serve(Stream stream, string root)
        {
            var request = ReadRequest(stream);
            var body = new byte[0];
            var status = "400 Bad Request";
            if (request.Length == 3)
            {
                var path = Uri.UnescapeDataString(new Uri(new Uri("http://localhost/"), request[1]).AbsolutePath);
                var file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
                var found = file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file);
                body = found ? File.ReadAllBytes(file) : body;
                status = found ? "200 OK" : "404 Not Found";
            }
            Answer(stream, status, body, request[0] != "HEAD");
        }

        private static void Answer(Stream stream, string status, byte[] body, bool withBody)
        {
            var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            if (withBody)
                stream.Write(body, 0, body.Length);
        }
    }
}

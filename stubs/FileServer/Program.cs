// Stand-in for the game file server (files.gamehub.example), which cannot be had here: serves a folder
// (www beside this program unless another is given) over HTTP on 127.0.0.1 at the port given, answering
// each GET by the request's path alone, so it also works as the target of an HTTP proxy.
// Usage: FileServer.exe PORT [FOLDER]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace FileServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var root = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");
            var listener = Start(int.Parse(args[0]), root);
            Console.WriteLine($"Serving {root} at http://{listener.LocalEndpoint}/");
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
                var reader = new StreamReader(stream, Encoding.ASCII);
                var request = (reader.ReadLine() ?? string.Empty).Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }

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

                var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                if (request[0] != "HEAD")
                    stream.Write(body, 0, body.Length);
            }
        }
    }
}

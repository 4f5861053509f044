// Stand-in for a Fluentd server, which can't be had here. Usage: mono FluentdReceiver.exe <port>
// Listens on 127.0.0.1:<port>, prints "listening on 127.0.0.1:<port>" once ready, then each
// forward-protocol message [tag, time, record] it receives as one JSON line.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using MessagePack;

namespace FluentdReceiver
{
    public static class Program
    {
        private static readonly object ConsoleLock = new object();

        public static void Main(string[] args)
        {
            var port = int.Parse(args[0]);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Print("listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                Task.Run(() => Receive(client));
            }
        }

        private static async Task Receive(TcpClient client)
        {
            using (client)
            using (var reader = new MessagePackStreamReader(client.GetStream()))
            {
                while (await reader.ReadAsync(default) is var message && message.HasValue)
                    Print(MessagePackSerializer.ConvertToJson(message.Value));
            }
        }

        private static void Print(string line)
        {
            lock (ConsoleLock)
            {
                Console.WriteLine(line);
                Console.Out.Flush();
            }
        }
    }
}

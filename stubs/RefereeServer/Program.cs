// Stand-in for the referee server (not the real one: it plays no match). It listens on 127.0.0.1 at
// the port it is given, prints every line a console sends (the GM commands), and sends every line
// typed on its standard input (e.g. "<id> <json>") to the connected consoles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

if (args.Length != 1 || !int.TryParse(args[0], out int port))
{
    Console.Error.WriteLine("usage: RefereeServer PORT");
    return 2;
}
var consoles = new List<StreamWriter>();
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"referee server stand-in listening on 127.0.0.1:{port}");

new Thread(() =>
{
    while (true)
    {
        TcpClient client = listener.AcceptTcpClient();
        var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        lock (consoles) consoles.Add(writer);
        Console.WriteLine("console connected");
        new Thread(() =>
        {
            try
            {
                var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                for (string line; (line = reader.ReadLine()) != null;) Console.WriteLine(line);
            }
            catch (IOException) { }
            lock (consoles) consoles.Remove(writer);
            Console.WriteLine("console disconnected");
        }) { IsBackground = true }.Start();
    }
}) { IsBackground = true }.Start();

for (string line; (line = Console.ReadLine()) != null;)
{
    lock (consoles)
    {
        foreach (StreamWriter console in consoles.ToArray())
        {
            try { console.WriteLine(line); }
            catch (IOException) { consoles.Remove(console); }
        }
    }
}
Thread.Sleep(Timeout.Infinite);
return 0;

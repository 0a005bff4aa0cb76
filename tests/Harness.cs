/*
 * Runs the whole console in this process against a loopback listener that acts as the referee
 * server, so tests can drive it one frame at a time. The constructor clears the scene and the
 * DataManager singleton, builds the scene aimed at a free port, and waits for the console to
 * connect. Send writes server lines followed by a passTime marker and runs frames until that
 * marker comes back. Command and Commands read what the console sent. Static helpers find, read
 * and click scene objects by path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The console as the example starts it (Scene.Build, then MainUI connects), against a loopback
/// socket that plays the referee server: Send writes server lines, Command reads a GM command.
/// </summary>
public sealed class Harness : IDisposable
{
    TcpListener m_listener;
    TcpClient m_client;
    StreamWriter m_writer;
    /// <summary>
    /// Last passTime marker sent. Each Send raises it so the wait can tell its own marker from
    /// earlier ones.
    /// </summary>
    int m_mark;

    public Harness()
    {
        Player.Clear();
        // Nulls the private static singleton so the next DataManager.Instance starts from empty
        // data.
        typeof(DataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ThreadPool.MainLoop = new MainLoop();
        // Port 0 lets the OS pick a free port, which is read back on the next lines.
        m_listener = new TcpListener(IPAddress.Loopback, 0);
        m_listener.Start();
        Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
        Scene.Build("127.0.0.1", Port);
        Accept();
    }

    public int Port { get; }

    public void Accept()
    {
        Task<TcpClient> accept = m_listener.AcceptTcpClientAsync();
        // The console connects only while frames run, so the accept is polled with frames instead
        // of being awaited.
        Until(() => accept.IsCompleted);
        m_client = accept.Result;
        m_client.ReceiveTimeout = 5000;
        // AutoFlush pushes each line to the console at once, and lines end in a bare "\n".
        m_writer = new StreamWriter(m_client.GetStream()) { AutoFlush = true, NewLine = "\n" };
        Until(Utility.IsConnectServer);
    }

    /// <summary>Sends lines as the server and runs frames until the console has handled them.</summary>
    public void Send(params string[] lines)
    {
        foreach (string line in lines)
        {
            m_writer.WriteLine(line);
        }
        // Once DataManager reports this passTime, the lines above it have been handled. For
        // example, the third Send waits for passTime 3.
        m_writer.WriteLine(ProtoDef.DataSync + " {\"passTime\":" + ++m_mark + "}");
        Until(() => DataManager.Instance.passTime == m_mark);
        Player.Frame();
    }

    public void Sync(string json) => Send(ProtoDef.DataSync + " " + json);

    /// <summary>The next command the console sent, read without buffering ahead.</summary>
    public string Command()
    {
        var bytes = new List<byte>();
        // Reads one byte at a time so nothing past the newline is buffered and Available in
        // Commands stays accurate. UTF-8 decoding waits until the whole line is in.
        for (int b = m_client.GetStream().ReadByte(); b != '\n'; b = m_client.GetStream().ReadByte())
        {
            Assert.True(b >= 0, "the console closed the link");
            bytes.Add((byte)b);
        }
        return Encoding.UTF8.GetString(bytes.ToArray());
    }

    /// <summary>The commands the console has sent and not yet been read.</summary>
    public List<string> Commands()
    {
        // Gives commands still in flight time to arrive before Available is checked.
        Thread.Sleep(50);
        var lines = new List<string>();
        while (m_client.Available > 0)
        {
            lines.Add(Command());
        }
        return lines;
    }

    public void StopServer()
    {
        m_client.Close();
        m_listener.Stop();
    }

    public void RestartServer()
    {
        // Reuses the same port so the console can reconnect to the address it was built with.
        m_listener = new TcpListener(IPAddress.Loopback, Port);
        m_listener.Start();
        Accept();
    }

    public void Dispose()
    {
        Player.Clear();
        m_client.Close();
        m_listener.Stop();
    }

    public static void Until(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            // Polls with one frame between checks and fails after 5 seconds.
            Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
            Player.Frame();
            Thread.Sleep(2);
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame();
        }
    }

    public static string Text(string path) => Get<TextMeshPro>(path).text;

    public static T Get<T>(string path) => Player.Find(path).GetComponent<T>();

    public static bool Shown(string path) => Player.Screen(path).Count > 0;

    public static void Click(string path)
    {
        Player.Click(path);
        // Runs one frame so the click's effects are on screen when the caller checks.
        Player.Frame();
    }
}

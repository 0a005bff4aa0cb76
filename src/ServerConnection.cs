using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// TCP link to the referee server, one UTF-8 line a message. GM commands go out as their text;
/// "&lt;id&gt; &lt;json&gt;" comes in and is posted to the main loop, as RecvProtoEvent for a
/// ProtoDef id or as the event for an EventDef id. LoginStatus is Connected while the socket is
/// up; while it is down the link tries again every second.
/// </summary>
public class ServerConnection
{
    public static ServerConnection Instance;

    static Dictionary<int, Type> protoTypes = new Dictionary<int, Type>
    {
        { ProtoDef.RobotDeathNotify, typeof(RobotDeathNotify) },
        { ProtoDef.RobotResurgenceNotify, typeof(RobotResurgenceNotify) },
        { ProtoDef.S2C_性能体系_Notify_数据, typeof(S2C_性能体系_Notify_数据) },
        { ProtoDef.RecoverCardException, typeof(ExceptionRecoverCardData) },
        { ProtoDef.LineupWarning, typeof(LineupWarning) },
        { ProtoDef.DataSync, typeof(JObject) },
    };

    static Dictionary<int, Type> eventTypes = new Dictionary<int, Type>
    {
        { EventDef.GameProgressNotify, typeof(GameProgressNotify) },
        { EventDef.ContinueSelfCheck, typeof(ContinueSelfCheckEvent) },
        { EventDef.PauseSelfCheck, typeof(PauseSelfCheckEvent) },
        { EventDef.ContinuePrepare, typeof(ContinuePrepareEvent) },
    };

    DataManager m_data;
    string m_ip;
    int m_port;
    TcpClient m_client;
    StreamWriter m_writer;
    volatile bool m_closed;

    public void Connect(string ip, int port)
    {
        // Taken here, on the main thread, so that the link's thread sets the same instance.
        m_data = DataManager.Instance;
        m_ip = ip;
        m_port = port;
        Instance = this;
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.DataSync, (Action<RecvProtoEvent>)OnDataSync);
        new Thread(Run) { IsBackground = true }.Start();
    }

    public void Close()
    {
        m_closed = true;
        lock (this)
        {
            m_client?.Close();
        }
        m_data.LoginStatus = STATUS.Disconnected;
    }

    public void Send(string line)
    {
        lock (this)
        {
            try
            {
                m_writer?.WriteLine(line);
            }
            catch (IOException)
            {
                Debug.Log("GM命令发送失败：" + line);
            }
        }
    }

    void Run()
    {
        while (!m_closed)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(m_ip, m_port);
                    StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                    lock (this)
                    {
                        m_client = client;
                        m_writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                    }
                    m_data.LoginStatus = STATUS.Connected;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Receive(line);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
            lock (this)
            {
                m_writer = null;
            }
            if (m_closed)
            {
                return;
            }
            m_data.LoginStatus = STATUS.Disconnected;
            Thread.Sleep(1000);
        }
    }

    void Receive(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 2);
        int id;
        Type type;
        try
        {
            if (parts.Length < 2 || !int.TryParse(parts[0], out id))
            {
                Debug.Log("无法识别的消息：" + line);
            }
            else if (eventTypes.TryGetValue(id, out type))
            {
                ThreadPool.MainLoop.PostMessage((BaseEvent)JsonConvert.DeserializeObject(parts[1], type));
            }
            else if (protoTypes.TryGetValue(id, out type))
            {
                ThreadPool.MainLoop.PostMessage(new RecvProtoEvent(id) { proto = JsonConvert.DeserializeObject(parts[1], type) });
            }
            else
            {
                Debug.Log("未知的消息号：" + line);
            }
        }
        catch (JsonException e)
        {
            Debug.Log("消息格式错误：" + line + " " + e.Message);
        }
    }

    /// <summary>
    /// Merges a part of DataManager sent by the server; a change of progress goes out as
    /// GameProgressNotify.
    /// </summary>
    static void OnDataSync(RecvProtoEvent ev)
    {
        DataManager data = DataManager.Instance;
        int progress = data.progress;
        Merge(data, (JObject)ev.proto);
        if (data.progress != progress)
        {
            ThreadPool.MainLoop.SendMessage(new GameProgressNotify { curProgress = data.progress });
        }
    }

    /// <summary>
    /// Members by their C# names: an array given as an object keyed by index merges into its
    /// elements (a null one is created), a nested object merges into the one there, any other
    /// value replaces.
    /// </summary>
    static object Merge(object target, JObject json)
    {
        foreach (JProperty p in json.Properties())
        {
            FieldInfo field = target.GetType().GetField(p.Name);
            PropertyInfo property = target.GetType().GetProperty(p.Name);
            Type type = field != null ? field.FieldType : property?.PropertyType;
            if (type == null)
            {
                Debug.Log("同步数据中没有成员：" + p.Name);
                continue;
            }
            object value = field != null ? field.GetValue(target) : property.GetValue(target);
            JObject obj = p.Value as JObject;
            if (obj != null && value is IList)
            {
                IList list = (IList)value;
                Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                foreach (JProperty item in obj.Properties())
                {
                    int index = int.Parse(item.Name);
                    list[index] = item.Value is JObject
                        ? Merge(list[index] ?? Activator.CreateInstance(elementType), (JObject)item.Value)
                        : item.Value.ToObject(elementType);
                }
            }
            else if (obj != null)
            {
                value = Merge(value ?? Activator.CreateInstance(type), obj);
            }
            else
            {
                value = p.Value.ToObject(type);
            }
            if (field != null)
            {
                field.SetValue(target, value);
            }
            else
            {
                property.SetValue(target, value);
            }
        }
        return target;
    }
}

using UnityEngine;

/// <summary>
/// Sends referee (GM) commands, such as "-kill 8", to the server.
/// </summary>
public class GMWidget
{
    /// <summary>
    /// Formats and sends the command; while disconnected it is dropped with a log line.
    /// </summary>
    public static void SendGMComment(string format, params object[] args)
    {
        string command = string.Format(format, args);
        if (!Utility.IsConnectServer())
        {
            Debug.Log("未连接服务器，GM命令未发送：" + command);
            return;
        }
        ServerConnection.Instance.Send(command);
    }
}

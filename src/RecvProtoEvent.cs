using UnityEngine;

/// <summary>
/// 收协议的一个包装处理
/// </summary>
public class RecvProtoEvent : BaseEvent
{
    /// <summary>
    /// 通用协议包
    /// </summary>
    public object proto;

    /// <summary>
    /// The protocol id becomes the event id, so listeners choose messages by protocol id; proto
    /// stays null until assigned.
    /// </summary>
    public RecvProtoEvent(int _protoid) : base(_protoid)
    {

    }
}

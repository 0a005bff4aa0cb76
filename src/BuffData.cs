using System;
using UnityEngine;

public class BuffData
{
    public UInt64 role_uid; // 受益者角色
    /// <summary>
    /// buff_uid identifies one buff instance, while buff_tid names its template; several instances
    /// can share one template.
    /// </summary>
    public UInt64 buff_uid; // buff唯一id
    public UInt32 buff_tid; // buff模板id
    public UInt32 buff_level; // buff等级
    public byte buff_visible; // buff可见性
    public float buff_max_time; // buff默认持续时间
    /// <summary>
    /// Counts down from buff_max_time.
    /// </summary>
    public float buff_left_time; // 当前剩余时间
    public string msg_params; // 参数
}

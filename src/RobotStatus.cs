using UnityEngine;

public class RobotStatus
{
    /// <summary>
    ///    输入：boolean 取值范围：[true,false]
    ///    按键设置
    ///    true：本地；
    ///    false：断连；
    /// </summary>
    public bool connState;


    /// <summary>
    /// true 所有车辆都可以加入对战；false 如有其余车辆加入对战，则此车会被强制退出至本地调试。
    /// </summary>
    public bool joinState;

    /// <summary>
    ///      true：存活；
    ///      false：死亡；
    /// </summary>
    public bool survivalState;


    /// <summary>
    /// 输入：string = ["未死亡","未死亡基地护盾开启]["等级越界","血量过低","工作不当"]
    /// 布尔：false
    /// 0x00 未死亡 0x01 未死亡基地护盾开启 0x10 等级越界 0x11 血量过低 0x100 工作不当  默认 0x00
    /// 
    /// </summary>
    public int deathSubState;

    /// <summary>
    /// true：wifi弱；
    /// false：wifi强；
    /// </summary>
    public bool wifiWeak;

    /// <summary>
    ///      true：所有模块在线；
    ///      false：部分模块断线；
    /// </summary>
    public bool moduleOnline;
    /// <summary>
    ///      true：电池电量低（请更换电池)
    ///      false：电池电量足；
    /// </summary>
    public bool batteryLow;

    /// <summary>
    ///      true：队伍有人使用了相同的ID(调余XXX);
    ///      false：队伍ID无冲突（取反是为了满足lua指针想为）;
    /// </summary>
    public bool idConflict;
    /// <summary>
    /// Kept beside idConflict so the conflict state can be timed.
    /// </summary>
    public float idConflict_timer;

    /// <summary>
    /// Separate from survivalState: this says whether the client may trigger a revive.
    /// </summary>
    public bool isCanReliveByClient;
}

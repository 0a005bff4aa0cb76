using UnityEngine;

/// <summary>
/// 矿石兑换设备当前状态
/// </summary>
public class Exchange2023StatusFromServer
{
    /// <summary>
    /// 兑换站初始化
    /// </summary>
    public static int Init = 0;
    /// <summary>
    /// Values are the raw status codes reported by the device.
    /// </summary>
    public static int ClearPoint = 1;
    /// <summary>
    /// 清盘中
    /// </summary>
    public static int GoClear = 2;
    public static int ExchangePoint = 3;
    public static int GoExchangePoint = 4;
    public static int ResetPoint = 5;
    public static int Resetting = 6;
    /// <summary>
    /// 停止工作
    /// </summary>
    public static int Stop = 7;
}

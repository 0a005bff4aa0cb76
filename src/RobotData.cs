using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One robot's state as the server reports it.
/// </summary>
public class RobotData
{
    public RobotStatus robotStatus = new RobotStatus();
    public NetworkInfo networdinfo = new NetworkInfo();
    public VtmData vtmData = new VtmData();
    public S2C_性能体系_Notify_数据 performance = new S2C_性能体系_Notify_数据();
    public List<BuffData> buffSlots = new List<BuffData>();
    /// <summary>
    /// Power history (time, power); null until data arrives.
    /// </summary>
    public List<Vector2> robotPower;

    public float x;
    public float y;
    public float compass;

    public int type;
    public int curhp;
    public int fixHp;
    public int level;
    public int murderId;
    public int clientStatusData;
    public int warningCredit;
    public int CheckInTimeStamp;
    public float curExp;
    public float fixExpUpgradeNeed;
    public byte rssi;
    public bool smallshooterDetect0;
    public bool smallshooterDetect1;
    public int ishasExShooter;
}

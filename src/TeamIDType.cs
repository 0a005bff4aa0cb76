using System;
using UnityEngine;

public class TeamIDType
{
    /// <summary>
    /// Zero-based team ids; a default byte of 0 therefore reads as red.
    /// </summary>
    public const byte TeamRed = 0;
    public const byte TeamBlue = 1;
}

/// <summary>
/// Reading from an ore exchange station.
/// </summary>
public class MineralData
{
    public byte isConnect;
    public byte GoldCount;//金矿石数量（默认为0）
    public byte SilverCount;//银矿石数量（默认为0）
    /// <summary>
    /// One entry per infrared sensor; the array is null until assigned, so check it before
    /// indexing.
    /// </summary>
    public byte[] InfraredState;//红外状态 1：表示红外检测遮挡
}

public class ExchangeDataPro
{
    public byte robot_id;     //机器人ID
    /// <summary>
    /// Sent as a byte, with 1 meaning online and 0 meaning offline.
    /// </summary>
    public byte is_online;    // true ：在 线 ,false : 离线
    public byte exchange_level;//换弹机构初始等级（默认为0）
    public byte IrState;//红外触发状态，0：正常状态，1：矿石触发状   
    public byte IR1;//--机械臂红外传感器发射接收状态，0：红外传感器正常发射接收，1：表示红外传感器不能正常发射接收
    public byte IR2;//--机械臂红外传感器发射接收状态，0：红外传感器正常发射接收，1：表示红外传感器不能正常发射接收

    public float x;//欧拉角角度--机械臂4号电机的绝对角度
    public float y; //欧拉角角度--机械臂0号电机的绝对角度
    public float z;//欧拉角角度--机械臂1号电机的绝对角度
    public float pitch;//欧拉角角度--当前姿态的Pitch轴输出量的值
    public float roll;//欧拉角角度--当前姿态的Roll轴输出量的值
    public float yaw;//欧拉角角度--当前姿态的Yaw轴输出量的值

    /// <summary>
    /// 0 is normal, 1 is abnormal; detailed causes are in ArmErrorCode, RfidErrorCode and
    /// IrErrorCode.
    /// </summary>
    public byte error_code;//是否出现报错，0：正常，1：异常
    public byte goldCount;//金矿石数量（默认为0）
    public byte silverCount;//银矿石数量（默认为0）
    public byte state;//状态
    public byte mineral_rfid_state;// 矿石是否在中心增益点被识别到（0：未识别到，1：识别到）
    public int coins_exchange;//单次兑换量RMB
    public float coins_add_rate;//兑换量增幅提升
    public byte engineer_level;//工程等级

    public UInt16 ArmErrorCode; // 机械臂总错误码
    public byte RfidErrorCode; // RFID模块_错误枚举
    public byte RunningState; // 机械臂状态枚举
    public byte Ir1State;// --红外传感器1测量状态
    public byte Ir2State;// --红外传感器2测量状态
    public byte Ir3State;// --红外传感器3测量状态
    public byte IrErrorCode;// --红外传感器模块总错误码
    /// <summary>
    /// Signed 16-bit values, so motor temperatures are compared with this threshold directly.
    /// </summary>
    public Int16 TempAlertVal;//--实时温度报警阈值
    public Int16 TempRmMotorRoll; //--关节电机温度-Roll轴电机
    public Int16 TempRmMotorPitch; //--关节电机温度-Pitch轴电机
    public Int16 TempRmMotorPush; //--关节电机温度-推杆电机

    public byte MotorRollState;//--Roll轴电机运动状态枚举
    public byte MotorPitchState;//--Pitch轴电机运动状态枚举
    public byte MotorPushState;//--推杆电机运动状态枚举

    public byte EmergencyState; //当前是否处于紧急制动状态
    public byte statuserror;
    public float status_durtion_time;//过流保护动作累计时间

}

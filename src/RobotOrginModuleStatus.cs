using UnityEngine;

public class RobotOrginModuleStatus
{
    /** 供电模块状态 是否为离线 0在线 1离线 错误时填1 */
    public byte power;

    /** 中心增益点RFID模块状态 是否为离线 0在线 1离线 错误时填1 */
    public byte rfid0;

    /** 卡牌RFID模块状态 是否为离线 0在线 1离线 错误时填1 */
    public byte rfid1;

    /** 测速模块状态 是否离线 0在线 1离线 错误时填1 */
    public byte camera;

    /** 电量状态 电量小于20% 0正常 1电量低 错误时填1 */
    public byte blood0;

    /** 灭状态 是否达到重启条件 0没达到 1达到 错误时填1 */
    public byte blood1;

    /** 枪口热量检测模块前离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte shooterDetect0;

    /** 枪口热量检测模块后离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte shooterDetect1;

    /** 枪口热量检测模块后离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte shooterDetect2;

    /** UWB模块状态 是否为离线 0在线 1离线 错误时填1 */
    public byte uwb;

    /** 0号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor0;

    /** 1号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor1;

    /** 2号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor2;

    /** 3号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor3;

    /** 4号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor4;

    /** 5号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor5;

    /** 6号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor6;

    /** 7号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor7;

    /** 8号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor8;

    /** 9号装甲板离线状态 是否为离线 0在线 1离线 错误时填1 */
    public byte armor9;

    /** 电容模块状态 是否为离线 0在线 1离线 错误时填1 */
    public byte cap;
}

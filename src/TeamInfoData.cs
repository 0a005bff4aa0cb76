/*
 * Per-team record that combines identity strings (name, emblem, college name and logo) with match
 * counters such as score, health, warnings, ammo allowances, pickups and coins.
 */
using UnityEngine;

public class TeamInfoData
{
    public int team_id;
    public string team_name;
    public string team_draw;
    public string emblem;
    public string college_name;
    public string college_logo;


    public int score;           // 分数
    /// <summary>
    /// Nothing here keeps currentHP within totalHP; callers must hold that bound.
    /// </summary>
    public int totalHP;         // 总血量上限
    public int totalHurt;       // 累计伤害
    public int currentHP;       // 当前总血量
    public int warning1Count;   // 警告等级1的次数
    public int warning2Count;   // 警告等级2的次数
    public int warning3Count;   // 警告等级3的次数
    public int BigBulletAvailableNum;   // 允许发弹量(大弹)
    public int SmallBulletAvailableNum;  // 允许发弹量(小弹)
    public int bloodPackNum;    // 血量包数量
    public int gainPointData;   // 增益点数量
    public int coinNum;         // 金币数量
    public float guardLeftPatrolAreatime;	// 前哨站左侧巡逻区占领时间，按占领时间推进度条，(0,120]即剩余占领时间(未占领进度条10秒恢复，多台一起恢复)
    public byte isCountDownActive;// 前哨站是否有激活倒计时
}

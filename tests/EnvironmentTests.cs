/*
 * Feeds the console data syncs and clicks through Harness and checks each field device's tiles and
 * panels: the texts and sprites they show, the command each button sends, and the environment
 * label that sums up device faults and offline devices.
 */
using UnityEngine;
using Xunit;
using static Harness;

public class EnvironmentTests
{
    [Fact]
    public void RuneTileShowsStateAndPutsArmorFaultsOnTheEnvironmentLabel()
    {
        using var console = new Harness();
        // armor0 and armor2, both 1, are expected as one entry numbered 02, and armor3 at 255 as a
        // separate entry.
        console.Sync("""{"runeInfo":{"1":{"connect":1,"state":4,"round":3,"time":20,"error":1,"armor0":1,"armor2":1,"armor3":255}}}""");

        Assert.Equal("小已激活", Text("RuneItemRed/state"));
        Assert.Equal("点亮灯臂数：3", Text("RuneItemRed/round"));
        Assert.Equal("20", Text("RuneItemRed/timedown"));
        Assert.Contains("红方能量机关:装甲板02号功能异常 装甲板3号离线 ", Text("EnvWidget/errorLabel"));

        // A later sync with only connect 0 must change the state text and blank the countdown,
        // although time is not resent.
        console.Sync("""{"runeInfo":{"1":{"connect":0}}}""");
        Assert.Equal("不可激活", Text("RuneItemRed/state"));
        Assert.Equal("", Text("RuneItemRed/timedown"));
    }

    [Fact]
    public void RunePanelShowsStateAndSendsRuneCommands()
    {
        using var console = new Harness();
        // With error and motor set on blue, the panel's errorLabel must match exactly, trailing
        // space included.
        console.Sync("""{"runeInfo":{"2":{"connect":1,"state":7,"error":1,"motor":1}}}""");
        Click("EnvWidget/openRune");
        Frames(40);
        Assert.Equal("大可激活", Text("RunePanel/RunePanelItemBlue/state"));
        Assert.Equal("状态异常 ", Text("RunePanel/RunePanelItemBlue/errorLabel"));

        // The blue item's button sends side 2 in its -bigrune command.
        Click("RunePanel/RunePanelItemBlue/achievedBtn");
        Assert.Equal("-bigrune 2 9 50", console.Command());
        Click("RunePanel/RuneSet/BtnRoundForward");
        Assert.Equal("-runerotate 0", console.Command());
        Click("RunePanel/Btn_RuneRound/btn_round");
        Assert.Equal("-runerotate 1", console.Command());
        Assert.Equal("正转", Text("RunePanel/Btn_RuneRound/txt"));
        // One stop click sends a -rune line for each side, red 1 before blue 2, and then opens a
        // message box.
        Click("RunePanel/stop");
        Assert.Equal(new[] { "-rune 1 11", "-rune 2 11" }, console.Commands());
        Assert.Equal("已发送紧急停止请求", Text("MessageBox/text_msg"));

        // Clicking the rune panel's mask closes the panel but leaves the message box it opened on
        // screen.
        Click("RunePanel/mask");
        Assert.False(Shown("RunePanel"));
        Assert.True(Shown("MessageBox"));
    }

    [Fact]
    public void ExchangeTileShowsOreCountsAndInfraredAndStops()
    {
        using var console = new Harness();
        // Only red, index 1, is synced, so the blue tile still shows 0 ore.
        console.Sync("""{"exchangeInfoPro":{"1":{"is_online":1,"goldCount":3,"coins_exchange":100,"Ir2State":1,"ArmErrorCode":2}}}""");

        Assert.Equal("3", Text("ExchangeStationRed/goldNum"));
        Assert.Equal("100", Text("ExchangeStationRed/coinNum"));
        Assert.Equal("1号 3号 红外被触发", Text("ExchangeStationRed/ExchangeStationError"));
        Assert.Contains("[红兑换站:子面板看异常]", Text("EnvWidget/errorLabel"));
        Assert.Equal("0", Text("ExchangeStationBlue/goldNum"));

        Click("ExchangeStationRed/btnStop");
        Assert.Equal("-exchangeproactionadmin 13 5 0", console.Command());
    }

    [Fact]
    public void ExchangePanelListsFaultsAndSendsGearAndSelfCheck()
    {
        using var console = new Harness();
        // In a $$ raw string, doubled braces delimit an interpolation, so the closing braces are
        // spaced apart to stay literal; the Roll entry is expected with 75 against an alert value
        // of 60.
        console.Sync($$"""{"exchangeInfoPro":{"1":{"is_online":1,"TempAlertVal":60,"TempRmMotorRoll":75,"EmergencyState":{{(int)ExchangeEmergencyStopType.HardwareEmergencyStop}} } } }""");
        Click("EnvWidget/openExchange");

        Assert.Equal("75", Text("Exchange/ExchangePanelRed/RollPT"));
        Assert.Equal("  [Roll轴电机温度过热]  [硬件紧急停止]", Text("Exchange/ExchangePanelRed/StatusError"));
        Assert.Equal("-", Text("Exchange/ExchangePanelBlue/RollPT"));

        // Red's gear button sends 13 and blue's self-check sends 113: blue exchange ids are red's
        // plus 100.
        Click("Exchange/ExchangePanelRed/BtnThirdGear");
        Assert.Equal("-exchangeproactionadmin 13 1 3", console.Command());
        Click("Exchange/ExchangePanelBlue/BtnSelfCheck");
        Assert.Equal("-exchangeproselfcheck 113", console.Command());
    }

    [Fact]
    public void OutpostShowsRotationAndHeatAndItsPanelSendsControls()
    {
        using var console = new Harness();
        // The ratio 0.5 shows as 0.5, and temperature_warning 1 adds the red outpost entry to the
        // environment label; the unsynced blue tile shows --.
        console.Sync("""{"outpostDevStatus":{"1":{"online":1,"status_code":1,"cur_temperature":45,"spin_speed_ratio":0.5,"temperature_warning":1}}}""");

        Assert.Equal("顺时针旋转", Text("OutpostDeviceRed/rotationStatus"));
        Assert.Equal("45", Text("OutpostDeviceRed/Temperaturelabel"));
        Assert.Equal("0.5", Text("OutpostDeviceRed/SpinSpeedRadio"));
        Assert.Contains("[红方前哨站:高温警告]", Text("EnvWidget/errorLabel"));
        Assert.Equal("--", Text("OutpostDeviceBlue/rotationStatus"));
        // Outpost commands carry 11 for red and 111 for blue, as this stop and the half-back
        // rotation below show.
        Click("OutpostDeviceRed/BtnStop");
        Assert.Equal("-outpostdev 11 4", console.Command());

        Click("OutpostOpenSubPanel/BtnOpenSubPanel");
        Assert.Equal("顺时针旋转", Text("OutpostPanel/OutpostDevicePanelItemRed/rotationStatus"));
        Click("OutpostPanel/OutpostDevicePanelItemBlue/BtnRotateHalfBack");
        Assert.Equal("-outpostdev 111 2 0.5", console.Command());
    }

    [Fact]
    public void MotorDoorShowsStateAndOpens()
    {
        using var console = new Harness();
        console.Sync("""{"motodoorDevStatus":{"1":{"online":1,"door_is_open":1,"error":1}}}""");

        Assert.Equal("关闭", Text("MotoDoorItemLeft/mode"));
        Assert.Equal("错误", Text("MotoDoorItemLeft/status"));
        Assert.Equal(new[] { "MotoDoorItemLeft/connect [onlineSprite]" }, Player.Screen("MotoDoorItemLeft/connect"));
        Click("MotoDoorItemLeft/OpenBtn");
        Assert.Equal("-motodoor 1 0", console.Command());
    }

    [Fact]
    public void FirePointShowsItsRobotAndOpensItsSubPanel()
    {
        using var console = new Harness();
        // curRobot 103 is named through Utility.GetRobotNameByRobotId: 103 is not below 100, so
        // 103 - 100 gives B3.
        console.Sync("""{"firePointStatus":{"1":{"online":1,"curRobot":103}}}""");

        Assert.Equal("B3", Text("FirePointWidget1/curRobot"));
        Assert.Equal(new[] { "FirePointWidget1/firePointFrameObj [env_bg_green]" }, Player.Screen("FirePointWidget1/firePointFrameObj"));
        Click("FirePointWidget1/btnControl");
        Assert.True(Shown("SubPannelFirePoint"));
        Click("SubPannelFirePoint/BtnReturn");
        Assert.False(Shown("SubPannelFirePoint"));
    }

    [Fact]
    public void EnvironmentLabelTellsOfflineDevicesAndWarnsOnceWhenTheMatchStarts()
    {
        using var console = new Harness();
        // Every device kind is synced online first, so the label starts green and env_exception is
        // false.
        const string both = """{"1":{"online":1},"2":{"online":1}}""";
        console.Sync("""{"runeInfo":{"1":{"connect":1},"2":{"connect":1}},"gripper":{"isconnect":1},"exchangeInfoPro":{"1":{"is_online":1},"2":{"is_online":1}},"supplyStatus":{"1":{"connect":1},"2":{"connect":1},"3":{"connect":1},"4":{"connect":1}},"""
            + $$"""  "flycat":{{both}},"baseRobotDevStatus":{{both}},"outpostDevStatus":{{both}},"siloDevStatus":{{both}} }""");
        Assert.Equal("<#00FF00FF>所有在线场地设备无异常</color>", Text("EnvWidget/errorLabel"));
        Assert.False(DataManager.Instance.env_exception);

        // One offline silo keeps the green part and appends a red note; the progress sync then
        // raises the offline warning box.
        console.Sync("""{"siloDevStatus":{"2":{"online":0}}}""");
        Assert.Equal("<#00FF00FF>所有在线场地设备无异常</color><#FF0000FF> ,存在离线设备</color>", Text("EnvWidget/errorLabel"));
        console.Sync("""{"progress":5}""");
        Assert.Equal("场地道具离线，请及时处理", Text("MessageBox/text_msg"));
        // The warning's mask is static, so clicking it keeps the box; only btn_close closes it,
        // and the box is gone after five frames.
        Click("MessageBox/mask");
        Assert.True(Shown("MessageBox"));
        Click("MessageBox/btn_close");
        Frames(5);
        Assert.False(Shown("MessageBox"));

        Click("EnvWidget/openSupply");
        Assert.NotNull(Player.Find("SupplyInfoWidget"));
    }
}

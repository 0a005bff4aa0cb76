/*
 * Checks each robot row of the main grid against server data. The tests cover what a row displays,
 * how its kill, revive, reset, airplane, header and item buttons behave, and what clears a lit
 * death cause. Each test syncs robot data through the harness and clicks paths under
 * MainUI/robotGrid. It then reads back screen text, sprites, or the commands the console sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class RobotRowTests
{
    const string Row = "MainUI/robotGrid/";

    [Fact]
    public void RowShowsServerDataForItsRobot()
    {
        using var console = new Harness();
        console.Sync("""{"robots":{"3":{"type":1,"curhp":150,"fixHp":300,"robotStatus":{"connState":true}}}}""");

        Assert.Equal("英雄", Text(Row + "R3/robot_name"));
        Assert.Equal("150/300", Text(Row + "R3/robot_hp"));
        Assert.Equal(1.5f, Get<SpriteRenderer>(Row + "R3/robot_hp_slider").transform.localScale.x);
        Assert.Equal("Online", Text(Row + "R3/robot_connection_state"));
        // Blue row 3 shows its id even though no data was synced for it.
        Assert.Equal("B3", Text(Row + "B3/robot_id"));
        // Robot 7 got no data, and its background is expected to show the robot_guard sprite.
        Assert.Equal(new[] { Row + "R7/robotbg [robot_guard]" }, Player.Screen(Row + "R7/robotbg"));
    }

    [Fact]
    public void KillAsksFirstThenSendsAndCancelSendsNothing()
    {
        using var console = new Harness();
        // Progress 3 plus a connected robot with HP lets the kill button reach the confirm box.
        console.Sync("""{"progress":3,"robots":{"8":{"curhp":100,"robotStatus":{"connState":true}}}}""");

        Click(Row + "R8/btn_kill");
        Assert.Equal("Confirm R8 Robot Defeat", Text("ConfirmBox/text_title"));
        Click("ConfirmBox/btn_cancel");
        Assert.False(Shown("ConfirmBox"));
        Click(Row + "R8/btn_kill");
        // The mask dismisses the box just as cancel does. Neither may send anything, which
        // Commands checks after its wait.
        Click("ConfirmBox/mask");
        Assert.False(Shown("ConfirmBox"));
        Assert.Empty(console.Commands());

        Click(Row + "R8/btn_kill");
        Click("ConfirmBox/btn_ok");
        Assert.Equal("-kill 8", console.Command());
        Assert.False(Shown("ConfirmBox"));
    }

    [Fact]
    public void RowButtonsRefuseWhenDisabledNotStartedOfflineOrSentOff()
    {
        using var console = new Harness();
        // With nothing synced yet, the button opens neither a message nor a confirm box.
        Click(Row + "R3/btn_kill");
        Assert.False(Shown("MessageBox"));
        Assert.False(Shown("ConfirmBox"));

        console.Sync("""{"robots":{"3":{"robotStatus":{"connState":true}}}}""");
        // The robot is connected but no progress has been synced, so the click is refused with a
        // server message.
        Click(Row + "R3/btn_kill");
        Assert.Equal("Server not connected", Text("MessageBox/text_msg"));

        // With progress 5 and the robot offline, revive is refused with the not-connected message.
        console.Sync("""{"progress":5,"robots":{"3":{"robotStatus":{"connState":false,"joinState":true}}}}""");
        Click(Row + "R3/btn_revive");
        Assert.Equal("该机器人未连接服务器", Text("MessageBox/text_msg"));

        // HP 0 with the exceed-life-limit death cause counts as sent off. After this, kill is
        // refused with a message and reset opens no box.
        console.Sync("""{"robots":{"3":{"curhp":0,"robotStatus":{"connState":true,"deathSubState":""" + (int)RuleData.CAUSE_OF_DEATH.EXCEED_LIFE_LIMIT + "}}}}");
        Click(Row + "R3/btn_kill");
        Assert.Equal("该机器人已被罚下", Text("MessageBox/text_msg"));

        Click(Row + "R3/btn_reset");
        Assert.False(Shown("ConfirmBox"));
        Assert.Empty(console.Commands());
    }

    [Fact]
    public void AirplaneNoReloadSendsItsTeamsPayload()
    {
        using var console = new Harness();
        // Robot 106 maps to row B6, so the blue payload FIRE_B is the expected argument.
        console.Sync("""{"robots":{"106":{"robotStatus":{"connState":true}}}}""");

        Click(Row + "B6/airplaneBtn");
        Assert.Equal("-airportnotcan " + (int)HeroRobotLaunchConfig.AirPlanePayLoad.FIRE_B, console.Command());
        Assert.Equal("已发送不可加弹请求", Text("MessageBox/text_msg"));
    }

    [Fact]
    public void HeaderOpensPowerPlotWhoseThresholdLineFollowsTypedInput()
    {
        using var console = new Harness();
        console.Sync("""{"robots":{"3":{"robotStatus":{"connState":true},"robotPower":[{"x":0,"y":40},{"x":1,"y":55}]}}}""");
        const string graph = "PowerSubpanel/PowerPlot/PowerGraph";

        Click(Row + "R3/btn_header");
        // Series 0 plots the robotPower points. Series 1 is a flat threshold line from x 0 to 60,
        // drawn at 80 before anything is typed.
        Assert.Equal(new[] { graph + " [series 0: (0, 40) (1, 55)]", graph + " [series 1: (0, 80) (60, 80)]" }, Player.Screen(graph));

        Player.Type("PowerSubpanel/PowerPlot/inputTx", "95");
        Player.Frame();
        Assert.Contains(graph + " [series 1: (0, 95) (60, 95)]", Player.Screen(graph));

        // Non-numeric input leaves the line at the last valid value, 95.
        Player.Type("PowerSubpanel/PowerPlot/inputTx", "abc");
        Player.Frame();
        Assert.Contains(graph + " [series 1: (0, 95) (60, 95)]", Player.Screen(graph));

        Click("PowerSubpanel/btn_return");
        Assert.False(Shown("PowerSubpanel"));
    }

    [Fact]
    public void JudgeMessageGoesToTheClickedRobotOnce()
    {
        using var console = new Harness();
        console.Sync("""{"robots":{"3":{"robotStatus":{"connState":true}}}}""");

        Click("MainUI/btn_judgeMsg");
        Player.Type("JudgeMessageWidget/input", "请减速");
        Click(Row + "R3/btn_item");
        // The typed message goes to the id of the row that was clicked.
        Assert.Equal("-sendmsgtoclient 3 请减速", console.Command());
        Assert.False(Shown("JudgeMessageWidget"));

        // The widget closed after one send, so the same click now opens the power subpanel
        // instead.
        Click(Row + "R3/btn_item");
        Assert.True(Shown("PowerSubpanel"));
    }

    [Fact]
    public void DeathNoticeLightsItsCauseUntilRevivalProgressOrHp()
    {
        using var console = new Harness();
        // Collects the RobotChangeHPData screen lines containing '<' and keeps each line's second
        // space-separated token, for example "COLL".
        string lit() => string.Join(",", Player.Screen(Row + "R3/RobotChangeHPData").Where(l => l.Contains('<')).Select(l => l.Split(' ')[1]));
        string death(int robot) => $"{ProtoDef.RobotDeathNotify} {{\"robotid_death\":{robot},\"deathReason\":{(int)RuleData.CAUSE_OF_DEATH.ENEMY_COLLIDED}}}";

        // A death notice for robot 4 leaves row R3 unlit.
        console.Send(death(4));
        Assert.Equal("", lit());
        console.Send(death(3));
        Assert.Equal("COLL", lit());
        console.Send(ProtoDef.RobotResurgenceNotify + """ {"robotId":3}""");
        Assert.Equal("", lit());

        console.Send(death(3));
        // A progress change clears the lit cause just as revival does, and so does a later HP
        // update of 50.
        console.Sync("""{"progress":2}""");
        Assert.Equal("", lit());

        console.Send(death(3));
        console.Sync("""{"robots":{"3":{"curhp":50}}}""");
        Assert.Equal("", lit());
    }
}

/*
 * Checks the console's other widgets, each driven by the server data or input it depends on. These
 * include the sentry defeat buttons, the self-check and lineup pause prompts, the network table
 * and tips, map pawns, performance types and the sapper card switch. It also covers message boxes,
 * camera swapping, the offline flash, sprite buttons, and the signal, circle and topbar widgets.
 * Each test starts a fresh Harness and asserts on screen text, colours, transforms, or the
 * commands sent back.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using Xunit;
using static Harness;

public class WidgetTests
{
    [Fact]
    public void SentryDefeatButtonsShowWhoCanBeDefeatedAndConfirm()
    {
        using var console = new Harness();
        console.Sync("""{"progress":3,"robots":{"9":{"curhp":100,"robotStatus":{"connState":true}},"108":{"curhp":0}}}""");

        // R9 is connected with HP and shows red, while B8 has HP 0 and shows gray.
        Assert.Equal(Color.red, Get<SpriteRenderer>("SentOffRobot/SentOfR9Sprite").color);
        Assert.Equal(Color.gray, Get<SpriteRenderer>("SentOffRobot/SentOfB8Sprite").color);
        Click("SentOffRobot/SentOfR9");
        Assert.Equal("Confirm R9 Robot Defeat", Text("ConfirmBox/text_title"));
        Click("ConfirmBox/btn_ok");
        Assert.Equal("-kill 9", console.Command());

        // B9 has no data at all, so it is refused as not connected.
        Click("SentOffRobot/SentOfB9");
        Assert.Equal("该机器人未连接服务器", Text("MessageBox/text_msg"));
    }

    [Fact]
    public void SelfCheckExceptionPausesOnRequestAndLineupWarningPauses()
    {
        using var console = new Harness();
        // Progress 3 raises the self-check exception prompt.
        console.Sync("""{"progress":3}""");
        Assert.Equal("自检异常，是否暂停", Text("SelfcheckExWidget/m_exWidget/ErrorTip"));
        // Continue sends a pause command and ignore sends a resume command.
        Click("SelfcheckExWidget/m_exWidget/btnContinueGroup/btnContinue");
        Assert.Equal("-pause", console.Command());
        Click("SelfcheckExWidget/m_exWidget/btnIgonoreGroup/btnIgonore");
        Assert.Equal("-resume", console.Command());
        // After resume, the widget is gone within five frames.
        Frames(5);
        Assert.Empty(Player.Screen("SelfcheckExWidget"));

        // A first-game lineup warning shows its rule text, sends a pause, and brings the exception
        // panel back.
        console.Send(ProtoDef.LineupWarning + """ {"IsFirstGame":1}""");
        Assert.Equal("首局机器人阵容须满足以下要求：英雄+步兵+哨兵>=2", Text("SelfcheckExWidget/lineUpError"));
        Assert.Equal("-pause", console.Command());
        Assert.NotNull(Player.Find("SelfcheckExWidget/m_exWidget"));
    }

    [Fact]
    public void PreparePhaseWarnsThenPausesUntilTheRefereeResumes()
    {
        using var console = new Harness();
        // Progress 2 with 20 seconds left shows the clear-field warning. The continue group is not
        // built here, so Find throws.
        console.Sync("""{"progress":2,"leftTime":20}""");
        Assert.Equal("请确保场内清场完毕", Text("SelfcheckExWidget/m_exWidget/ErrorTip"));
        Assert.Throws<ArgumentException>(() => Player.Find("SelfcheckExWidget/m_exWidget/btnContinueGroup"));

        // At 8 seconds left the console pauses by itself. Distinct allows the pause to have been
        // sent more than once across frames.
        console.Sync("""{"leftTime":8}""");
        // After the server reports the pause, the prepare button is labelled as resume and its
        // click sends -resume.
        console.Sync("""{"isPaused":true}""");
        Assert.Equal(new[] { "-pause" }, console.Commands().Distinct());
        Assert.Equal("恢复", Text("SelfcheckExWidget/m_exWidget/btnPrepareIgonoreGroup/btnPrepareIgonore/bt3"));
        Click("SelfcheckExWidget/m_exWidget/btnPrepareIgonoreGroup/btnPrepareIgonore");
        Assert.Equal("-resume", console.Command());
    }

    [Fact]
    public void NetworkTableAndTipsColourLinkFigures()
    {
        using var console = new Harness();
        console.Sync("""{"robots":{"1":{"robotStatus":{"connState":true},"networdinfo":{"delay":70,"wifi_uplink_PLR":8,"wifi_downlink_PLR":350}}}}""");
        Click("NetInfoButton/btn_NetInfo");
        Player.Frame();

        Assert.Equal("R1", Text("NetInfo/Red/Grid/NetInfoItem/Robotid"));
        Assert.Equal("70", Text("NetInfo/Red/Grid/NetInfoItem/Delay"));
        // The test expects yellow for a delay of 70 and "3" for a downlink value of 350.
        Assert.Equal(Color.yellow, Get<TextMeshPro>("NetInfo/Red/Grid/NetInfoItem/Delay").color);
        Assert.Equal("3", Text("NetInfo/Red/Grid/NetInfoItem/WiFi/DownLoss"));
        // The blue table has no robot data and shows a dash.
        Assert.Equal("-", Text("NetInfo/Blue/Grid/NetInfoItem/Delay"));
        // Robot 1 is listed in the red tip with a CRLF line end, while the blue tip stays empty.
        Assert.Equal("R1\r\n", Text("NetInfoTipRed/WifiTip"));
        Assert.Equal("", Text("NetInfoTipBlue/WifiTip"));

        // Syncing null for robot 1 clears its delay back to a dash.
        console.Sync("""{"robots":{"1":null}}""");
        Assert.Equal("-", Text("NetInfo/Red/Grid/NetInfoItem/Delay"));
    }

    [Fact]
    public void MapPawnFollowsAJoinedBlueRobot()
    {
        using var console = new Harness();
        const string pawn = "MapWidget/MapPawnManager/B3";
        // The robot is joined and alive at x 14, y 7.5 with compass 90. Two frames run before the
        // pawn is read.
        console.Sync("""{"robots":{"103":{"x":14,"y":7.5,"compass":90,"robotStatus":{"joinState":true,"survivalState":true}}}}""");
        Frames(2);

        Assert.Equal("B3", Text(pawn + "/text_name"));
        Vector3 position = Get<MapPawn>(pawn).transform.localPosition;
        // The test expects a local position of (0, -0.26) and a sprite turned 90 degrees about z.
        Assert.Equal(0f, position.x, 3);
        Assert.Equal(-0.26f, position.y, 3);
        Assert.Equal(90f, Get<SpriteRenderer>(pawn + "/pawn_sprite").transform.localEulerAngles.z);
        Assert.Equal(new[] { pawn + "/pawn_sprite [map_pawn_blue]" }, Player.Screen(pawn + "/pawn_sprite"));

        // A robot that is no longer alive keeps its pawn but turns gray, and leaving the game
        // hides the pawn.
        console.Sync("""{"robots":{"103":{"robotStatus":{"survivalState":false}}}}""");
        Assert.Equal(new[] { pawn + "/pawn_sprite [map_pawn_gray]" }, Player.Screen(pawn + "/pawn_sprite"));
        console.Sync("""{"robots":{"103":{"robotStatus":{"joinState":false}}}}""");
        Assert.False(Shown(pawn));
    }

    [Fact]
    public void PerformanceShowsDecodedTypesOnSummaryAndRow()
    {
        using var console = new Harness();
        // GB2312 can be fetched only after the code pages provider is registered.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        string[] types = { "自动底盘", "爆发优先", "冷却优先" };
        // Each type name is sent as base64 of its GB2312 bytes, inside an object with one property
        // named 性能类型.
        var data = types.Select(t => new { 性能类型 = Convert.ToBase64String(Encoding.GetEncoding("GB2312").GetBytes(t)) });
        console.Sync("""{"robots":{"1":{"type":3}}}""");
        console.Send(ProtoDef.S2C_性能体系_Notify_数据 + " " + JsonConvert.SerializeObject(new { clientid = 1, data }));

        // The summary joins the three names with two spaces, and the row shows the first name in
        // yellow.
        Assert.Equal("自动底盘  爆发优先  冷却优先", Text("Performance/r1"));
        Assert.Equal("自动底盘", Text("MainUI/robotGrid/R1/P_Chassis"));
        Assert.Equal(Color.yellow, Get<TextMeshPro>("MainUI/robotGrid/R1/P_Chassis").color);

        // With robot 1 cleared, clientid 103 fills the blue b3 summary.
        console.Sync("""{"robots":{"1":null}}""");
        console.Send(ProtoDef.S2C_性能体系_Notify_数据 + " " + JsonConvert.SerializeObject(new { clientid = 103, data }));
        Assert.Equal("自动底盘  爆发优先  冷却优先", Text("Performance/b3"));
    }

    [Fact]
    public void SapperCardShowsStateSendsSwitchAndTeamWarnings()
    {
        using var console = new Harness();
        // Only the red card is set in this sync, and the blue state reads as disabled.
        console.Sync("""{"redsappercard":1}""");
        Assert.Equal("启用", Text("SapperRecoverSetRed/state"));
        Assert.Equal("停用", Text("SapperRecoverSetBlue/state"));
        // Clicking enable on the blue panel sends this command.
        Click("SapperRecoverSetBlue/CardEnable");
        Assert.Equal("-enablesappercard 1 1", console.Command());

        // An exception for team 1, robot 103, shows as B3 on the blue panel and leaves the red
        // panel blank. A progress change then clears it.
        console.Send(ProtoDef.RecoverCardException + """ {"teamid":1,"robotid":103}""");
        Assert.Equal("B3异常", Text("SapperRecoverSetBlue/extip"));
        Assert.Equal("", Text("SapperRecoverSetRed/extip"));
        console.Sync("""{"progress":2}""");
        Assert.Equal("", Text("SapperRecoverSetBlue/extip"));
    }

    [Fact]
    public void TimedMessageBoxClosesItselfAndUntimedOneWaitsForClose()
    {
        using var console = new Harness();
        // A box given a time shows a countdown and is gone within 30 frames.
        UIWidgetFactory.ShowMessageBox("timed", 1f);
        Player.Frame();
        Assert.Equal("Close（1）", Text("MessageBox/text_time"));
        Frames(30);
        Assert.False(Shown("MessageBox"));

        // Without a time, the box is still up after 60 frames and closes only through its button.
        UIWidgetFactory.ShowMessageBox("stays");
        Frames(60);
        Assert.Equal("stays", Text("MessageBox/text_msg"));
        Click("MessageBox/btn_close");
        Assert.False(Shown("MessageBox"));
    }

    [Fact]
    public void ArrowKeysSwapTheCamerasDisplays()
    {
        using var console = new Harness();
        // Right arrow gives camera1 display 1 and camera2 display 0, and left arrow puts them
        // back.
        Player.Key(KeyCode.RightArrow);
        Player.Frame();
        Assert.Equal(new[] { 1, 0 }, new[] { Get<Camera>("ScenceControl/camera1").targetDisplay, Get<Camera>("ScenceControl/camera2").targetDisplay });
        Player.Key(KeyCode.LeftArrow);
        Player.Frame();
        Assert.Equal(new[] { 0, 1 }, new[] { Get<Camera>("ScenceControl/camera1").targetDisplay, Get<Camera>("ScenceControl/camera2").targetDisplay });
    }

    [Fact]
    public void OfflineShineFadesForeverUntilResetToCountedLoops()
    {
        using var console = new Harness();
        TextMeshPro text = Get<TextMeshPro>("ModuleOfflineShine/txtMesh");
        // Sampling alpha over 60 frames must see values both near 0 and near 1, showing the fade
        // keeps cycling.
        var seen = Enumerable.Range(0, 60).Select(_ => { Player.Frame(); return text.alpha; }).ToList();
        Assert.True(seen.Min() < 0.1f && seen.Max() > 0.9f);

        // After a reset to two loops, the text is fully opaque by 40 frames and stays so, and the
        // sprite ends opaque too.
        Get<ModuleOfflineShine>("ModuleOfflineShine").ResetDoTweenTime(2);
        Frames(40);
        Assert.Equal(1f, text.alpha);
        Frames(10);
        Assert.Equal(1f, text.alpha);
        Assert.Equal(1f, Get<SpriteRenderer>("ModuleOfflineShine").color.a);
    }

    [Fact]
    public void SpriteButtonRunsEveryListenerAndGrowsWhileHovered()
    {
        using var console = new Harness();
        // Builds the button with hover scaling on and a maximum scale of 1.5.
        SpriteBtn button = Player.Build<SpriteBtn>("Button", null, b => { b.isTransScale = true; b.maxScale = 1.5f; });
        int clicks = 0;
        // The two listeners add 1 and 10, so a total of 11 shows each ran exactly once.
        button.AddListener(() => clicks += 1);
        button.AddListener(() => clicks += 10);
        Player.Frame();
        // Captures console output to check later that no "no more tweens" message was logged. The
        // finally block restores output even if an assert fails.
        TextWriter stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Player.Hover("Button");
            Frames(3);
            // Part way through growing, the scale is between 1.2 and 1.4, and five more frames
            // bring it to 1.5.
            Assert.InRange(button.sprite.transform.localScale.x, 1.2f, 1.4f);
            Frames(5);
            Assert.Equal(1.5f, button.sprite.transform.localScale.x);
            // Hovering another object shrinks the button back to 1 within eight frames.
            Player.Hover("ScenceControl");
            Frames(8);
            Assert.Equal(1f, button.sprite.transform.localScale.x);

            Player.Click("Button");
            Assert.Equal(11, clicks);
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.DoesNotContain("no more tweens", log.ToString());
    }

    [Fact]
    public void SignalCircleTopbarAndStudentMaskDrawFromTheirInputs()
    {
        using var console = new Harness();
        // Find throws here, so no StudentEnvMask exists in this setup.
        Assert.Throws<ArgumentException>(() => Player.Find("StudentEnvMask"));

        Player.Build<SignalWidget>("Signal", null, s => s.RobotID = 3);
        // An rssi of 30 draws the first two bars white and the third black.
        console.Sync("""{"robots":{"3":{"rssi":30}}}""");
        Assert.Equal(new[] { "Signal/SpriteSignal1 [robot_wifi_white1]", "Signal/SpriteSignal2 [robot_wifi_white2]", "Signal/SpriteSignal3 [robot_wifi_black3]" }, Player.Screen("Signal"));

        CircleWidget circle = Player.Build<CircleWidget>("Circle");
        circle.RobotID = 3;
        // 30 of 120 fills the foreground to 0.25, and the value is printed with one decimal.
        circle.SetValue(30, 120, 1);
        Assert.Equal(new[] { "Circle/ImgCircBkgrond [robot_energybar_red_none 1]", "Circle/ImgCircFore [robot_energybar_yellow_full 0.25]", "Circle/TMProVal: 30.0" }, Player.Screen("Circle"));

        // With Space 0.1 and a 0.4 by 0.4 level sprite, the test expects the level at x 0.8 and
        // the signal at 1.1 after UpdateTopbarPosition.
        TopbarWidget bar = Player.Build<TopbarWidget>("Topbar", null, t => t.Space = 0.1f);
        bar.TMProRobotName.text = "R3 英雄";
        bar.RenderLevel.sprite = new Sprite("level", new Vector2(0.4f, 0.4f));
        bar.UpdateTopbarPosition();
        Assert.Equal(0.8f, bar.RenderLevel.transform.localPosition.x, 3);
        Assert.Equal(1.1f, bar.Signal.transform.localPosition.x, 3);
    }
}

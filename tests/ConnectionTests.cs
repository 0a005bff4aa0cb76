/*
 * Checks the console's link to the referee server. Commands clicked while the server is down raise
 * a message box and are never sent later, and data syncs merge robot fields across lines while bad
 * lines are skipped.
 */
using Xunit;
using static Harness;

public class ConnectionTests
{
    [Fact]
    public void ConsoleRefusesAndDropsCommandsWhileDisconnectedThenReconnects()
    {
        using var console = new Harness();
        Click("EnvWidget/openRune");
        console.StopServer();
        Until(() => !Utility.IsConnectServer());

        Click("RunePanel/RuneSet/BtnSelfCheck");
        Assert.Equal("未连接服务器", Text("MessageBox/text_msg"));
        Click("OutpostDeviceRed/BtnStop");

        console.RestartServer();
        // The stop clicked while disconnected must not be queued: nothing arrives until the new
        // click.
        Assert.Empty(console.Commands());
        Click("RunePanel/RuneSet/BtnSelfCheck");
        Assert.Equal("-runeselfcheck", console.Command());
    }

    [Fact]
    public void DataSyncMergesByIndexReplacesValuesAndSkipsBadLines()
    {
        using var console = new Harness();
        // The first three lines must be skipped; in the fourth the unknown member is ignored while
        // curhp still lands, giving 80/200 with the later fixHp.
        console.Send("garbage", "1 {not json", "999 {}", ProtoDef.DataSync + """ {"nosuchmember":1,"robots":{"5":{"curhp":80}}}""");
        console.Sync("""{"robots":{"5":{"fixHp":200}},"hasSupplyException":[false,true,false]}""");

        Assert.Equal("80/200", Text("MainUI/robotGrid/R5/robot_hp"));
        Assert.Equal(new[] { false, true, false }, DataManager.Instance.hasSupplyException);
    }
}

// The host's part (what Unity's scene and prefabs hold): builds the console's main screen and
// registers the prefabs the console loads. No console logic lives here.
using TMPro;
using UnityEngine;

public static class Scene
{
    public static void Build(string serverIP, int serverPort)
    {
        // The row is built once as a template and handed to MainUI as prefRobotItem; its red and
        // blue have the same values as ColorDef's.
        Robot_Item row = Player.Prefab<Robot_Item>("Robot_Item", r =>
        {
            r.color_red = Color.red;
            r.color_blue = new Color(0.22f, 0.664f, 0.86f);
        });
        // Hidden in the template, so every row made from it starts with the background hidden.
        row.robotbg.gameObject.SetActive(false);
        // Placed under the row template, so the HP data widget is part of the row MainUI copies
        // for each robot.
        Player.Build<RobotChangeHPData>("RobotChangeHPData", row.transform, h =>
        {
            h.prefab_item = Player.Prefab<RobotChangeHPDataItem>("Tag").gameObject;
            h.normal = Color.white;
            h.highLight = Color.red;
        });
        // Built after the row, because its setup reads row; IP and port come from the command
        // line.
        Player.Build<MainUI>("MainUI", null, m =>
        {
            m.serverIP = serverIP;
            m.serverPort = serverPort;
            m.prefRobotItem = row.gameObject;
            m.prefJudgeWidget = Player.Prefab<JudgeMessageWidget>("JudgeMessageWidget").gameObject;
        });

        Player.Build<EnvWidget>("EnvWidget");
        // userid 1 is red and 2 is blue, as in DefineUserID; the exchange stations and motor doors
        // use the same numbers.
        Player.Build<RuneItem>("RuneItemRed", null, r => { r.userid = 1; r.envName = "红方能量机关"; });
        Player.Build<RuneItem>("RuneItemBlue", null, r => { r.userid = 2; r.envName = "蓝方能量机关"; });
        Player.Build<ExchangeStation>("ExchangeStationRed", null, e => e.userid = 1);
        Player.Build<ExchangeStation>("ExchangeStationBlue", null, e => e.userid = 2);
        Player.Build<OutpostDevice>("OutpostDeviceRed", null, o => o.outpostindex = OutPostIndex.red);
        Player.Build<OutpostDevice>("OutpostDeviceBlue", null, o => o.outpostindex = OutPostIndex.blue);
        Player.Build<OutpostOpenSubPanel>("OutpostOpenSubPanel");
        Player.Build<MotoDoorItem>("MotoDoorItemLeft", null, d => { d.teamId = 1; d.envName = "左侧电动门"; });
        Player.Build<MotoDoorItem>("MotoDoorItemRight", null, d => { d.teamId = 2; d.envName = "右侧电动门"; });
        // Lit sets the button's scale, colours and sprite before use.
        Lit(Player.Build<FirePointWidget>("FirePointWidget1", null, f => f.firePointID = 1).btnControl);
        Lit(Player.Build<FirePointWidget>("FirePointWidget2", null, f => f.firePointID = 2).btnControl);
        Player.Build<SentOffRobot>("SentOffRobot");
        Player.Build<SelfcheckExWidget>("SelfcheckExWidget", null, s =>
        {
            // Child makes the m_exWidget popup if it is missing; the error text and three buttons
            // go under it, each button in its own group with its label as a child.
            Transform popup = Child(s.transform, "m_exWidget");
            s.m_exWidget = popup.gameObject;
            s.ErrorTip = Player.Build<TextMeshPro>("ErrorTip", popup);
            s.btnContinue = Grouped(popup, "btnContinue");
            s.bt1 = Player.Build<TextMeshPro>("bt1", s.btnContinue.transform);
            s.btnIgonore = Grouped(popup, "btnIgonore");
            s.bt2 = Player.Build<TextMeshPro>("bt2", s.btnIgonore.transform);
            s.btnPrepareIgonore = Grouped(popup, "btnPrepareIgonore");
            s.bt3 = Player.Build<TextMeshPro>("bt3", s.btnPrepareIgonore.transform);
        });
        // The net info button is styled by Lit and stored on NetInfo as a GameObject.
        Player.Build<NetInfo>("NetInfoButton", null, n => n.btn_NetInfo = Lit(Player.Build<SpriteBtn>("btn_NetInfo", n.transform)).gameObject);
        // These tips use teamid 0 for red and 1 for blue, unlike the user ids above;
        // SapperRecoverSet below does the same.
        Player.Build<NetInfoTip>("NetInfoTipRed", null, t => t.teamid = 0);
        Player.Build<NetInfoTip>("NetInfoTipBlue", null, t => t.teamid = 1);
        MapWidget map = Player.Build<MapWidget>("MapWidget");
        // Built before the pawn prefab, because the pawn template keeps a reference to this court
        // renderer.
        SpriteRenderer court = Player.Build<SpriteRenderer>("map_court", map.transform, c => c.sprite = new Sprite("map_court", new Vector2(6.402f, 3.48f)));
        Player.Build<MapPawnManager>("MapPawnManager", map.transform, m => m.prefabPawn = Player.Prefab<MapPawn>("Pawn", p => p.map_court = court).gameObject);
        Player.Build<Performance>("Performance");
        Player.Build<SapperRecoverSet>("SapperRecoverSetRed", null, s => s.teamid = 0);
        Player.Build<SapperRecoverSet>("SapperRecoverSetBlue", null, s => s.teamid = 1);
        // targetDisplay 1 is Unity's second display, since display indices start at 0.
        Player.Build<ScenceControl>("ScenceControl").camera2.targetDisplay = 1;
        Player.Build<StudentEnvMask>("StudentEnvMask");
        Player.Build<ModuleOfflineShine>("ModuleOfflineShine", null, s => s.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("module_offline"));

        // The prefabs are registered only after the main screen is built.
        RegisterPrefabs();
    }

    static void RegisterPrefabs()
    {
        // The rune panel template is registered under its full path, with its two side items, set
        // and round button as children.
        Transform rune = Template<RunePanel>("Prefabs/EnvWidget/RunePanel");
        Player.Build<RunePanelItem>("RunePanelItemRed", rune, r => r.userid = 1);
        Player.Build<RunePanelItem>("RunePanelItemBlue", rune, r => r.userid = 2);
        Player.Build<RuneSet>("RuneSet", rune);
        Player.Build<Btn_RuneRound>("Btn_RuneRound", rune);

        // Blank registers an empty GameObject named after the path's last part, here "Exchange".
        Transform exchange = Blank("Prefabs/EnvWidget/Exchange");
        Player.Build<ExchangePanel>("ExchangePanelRed", exchange, e => e.index = ExchangeIndex.red);
        Player.Build<ExchangePanel>("ExchangePanelBlue", exchange, e => e.index = ExchangeIndex.blue);

        Transform outpost = Blank("Prefabs/EnvWidget/OutpostPanel");
        Player.Build<OutpostDevicePanelItem>("OutpostDevicePanelItemRed", outpost, o => o.outpostindex = OutPostIndex.red);
        Player.Build<OutpostDevicePanelItem>("OutpostDevicePanelItemBlue", outpost, o => o.outpostindex = OutPostIndex.blue);

        Blank("Prefabs/EnvWidget/SupplyInfoWidget");
        Blank("Prefabs/EnvWidget/flycat2022");

        Transform netInfo = Template<NetInfoPanel>("Prefabs/NetInfo/NetInfo");
        // Red/Grid and Blue/Grid are made under the NetInfo template.
        Child(netInfo, "Red/Grid");
        Child(netInfo, "Blue/Grid");
        Transform netItem = Blank("Prefabs/NetInfo/NetInfoItem");
        netItem.gameObject.AddComponent<NetInfoItem>();
        // Each path makes its missing levels: "WiFi/UpBandWidth" creates WiFi, and later WiFi
        // paths find it and add their leaf beside the first.
        foreach (string path in new[] { "Robotid", "Delay", "WiFi/UpBandWidth", "WiFi/DowmBandWidth", "WiFi/UpLoss", "WiFi/DownLoss",
            "VTM/UpBandWidth", "VTM/DowmBandWidth", "VTM/UpLoss", "VTM/DownLoss" })
        {
            Child(netItem, path).gameObject.AddComponent<TextMeshPro>();
        }

        // The power plot is placed inside the PowerSubpanel template.
        Player.Build<PowerPlot>("PowerPlot", Template<PowerSubPanel>("Prefabs/PowerSubPanel/PowerSubpanel"));
        // The fire point sub-panel's return button gets the same Lit styling as the other sprite
        // buttons.
        Lit(Template<SubPannelFirePointWidget>("Prefabs/PannelWidget/SubPannelFirePoint").GetComponent<SubPannelFirePointWidget>().BtnReturn);
        Template<MessageBox>("Prefabs/MessageBox/MessageBox");
        Template<ConfirmBox>("Prefabs/ConfirmBox/ConfirmBox");
    }

    /// <summary>A registered prefab whose root holds a T, named after the path's last part.</summary>
    static Transform Template<T>(string path) where T : Component
    {
        // The name is what follows the last '/': "Prefabs/MessageBox/MessageBox" gives
        // "MessageBox"; with no '/', LastIndexOf returns -1 and the whole path is used.
        T root = Player.Prefab<T>(path.Substring(path.LastIndexOf('/') + 1));
        Player.RegisterPrefab(path, root.gameObject);
        return root.transform;
    }

    static Transform Blank(string path)
    {
        var root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Player.RegisterPrefab(path, root);
        return root.transform;
    }

    /// <summary>The child at a path such as "WiFi/UpLoss", made where missing.</summary>
    static Transform Child(Transform parent, string path)
    {
        // Each part is looked up by Transform.Find among the current node's direct children, and
        // the node found or made becomes the parent of the next part.
        foreach (string name in path.Split('/'))
        {
            Transform child = parent.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(parent);
            }
            parent = child;
        }
        return parent;
    }

    /// <summary>A button under a parent of its own, as SelfcheckExWidget shows and hides them.</summary>
    static ComplexBtn Grouped(Transform popup, string name)
    {
        // The button's parent is "<name>Group" under the popup, so "btnContinue" sits under
        // "btnContinueGroup", made if missing.
        return Player.Build<ComplexBtn>(name, Child(popup, name + "Group"));
    }

    /// <summary>A sprite button's Inspector values: it grows and lights up under the pointer and
    /// shrinks and darkens while pressed.</summary>
    static SpriteBtn Lit(SpriteBtn button)
    {
        // The button grows to 1.1 and shrinks to 0.9; its sprite is named after the button.
        button.isTransScale = true;
        button.maxScale = 1.1f;
        button.minScale = 0.9f;
        button.color_Highlight = Color.yellow;
        button.color_Pressed = Color.gray;
        button.sprite.sprite = new Sprite(button.name);
        return button;
    }
}

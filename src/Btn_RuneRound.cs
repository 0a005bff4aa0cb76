/*
 * Toggles the rune rotation direction on each click. A bool flips and the label text changes,
 * then, only when a server connection exists, GMWidget.SendGMComment sends '-runerotate' with
 * argument 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// Btn_RuneRound.cs
/// 功能：控制能量机关正反反转
/// </summary>
public class Btn_RuneRound : MonoBehaviour
{
    public ComplexBtn btn_round;
    public TextMeshPro txt;
    bool bRound;
    byte foreward = 5;
    byte rollback = 6;
    void Start()
    {
        btn_round.AddListener(Onclicked);
    }

    void Onclicked()
    {
        // The flag and label flip before the connection check, so they change even when the
        // message box is shown and no command is sent.
        if (!bRound)
        {
            bRound = true;
            txt.text = "正转";
            if (!Utility.IsConnectServer())
            {
                UIWidgetFactory.ShowMessageBox("未连接服务器");
                return;
            }
            GMWidget.SendGMComment("-runerotate {0}", 1);
        }

        else if (bRound)
        {
            bRound = false;
            txt.text = "反转";
            if (!Utility.IsConnectServer())
            {
                UIWidgetFactory.ShowMessageBox("未连接服务器");
                return;
            }
            GMWidget.SendGMComment("-runerotate {0}", 0);
        }
    }

    void Update()
    {
        
    }
}

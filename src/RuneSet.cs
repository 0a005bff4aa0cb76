/*
 * Panel of rune-wide setup buttons. Each handler follows the same pattern: if
 * Utility.IsConnectServer is false it shows a message box and sends nothing; otherwise it sends
 * fixed command text through GMWidget.SendGMComment and writes a log line. The stop handler sends
 * code 11 to units 1 and 2, and the two rotation handlers differ only in their 0 or 1 argument.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// 能量机关设置面板
/// </summary>
public class RuneSet : MonoBehaviour
{
    public ComplexBtn BtnSetID;
    public ComplexBtn BtnSelfCheck;
    public ComplexBtn BtnReset;
    public ComplexBtn BtnArmorLifeCheck;
    public ComplexBtn BtnRoundForward;
    public ComplexBtn BtnRoundBack;
    public ComplexBtn BtnStopRune;

    // Use this for initialization
    void Start()
    {
        BtnSetID.AddListener(OnBtnSetID);
        BtnSelfCheck.AddListener(OnBtnSelfCheck);
        BtnReset.AddListener(OnBtnReset);
        BtnArmorLifeCheck.AddListener(OnBtnArmorLifeCheck);
        BtnRoundForward.AddListener(OnBtnRoundForward);
        BtnRoundBack.AddListener(OnBtnRoundBack);

        BtnStopRune.AddListener(OnBtnStopRune);
    }

    void OnBtnStopRune()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //送大符不可激活 
            GMWidget.SendGMComment("-rune {0} {1}", 1, 11);
            GMWidget.SendGMComment("-rune {0} {1}", 2, 11);
            Debug.Log("能量机关不可激活");
        }
    }

    /// <summary>
    /// The back button sends argument 1, and the forward button below sends 0.
    /// </summary>
    void OnBtnRoundBack()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //送反转
            GMWidget.SendGMComment("-runerotate {0}", 1);
            Debug.Log("能量机关反转");
        }
    }

    void OnBtnRoundForward()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //送正转
            GMWidget.SendGMComment("-runerotate {0}", 0);
            Debug.Log("能量机关正转");
        }
    }

    /// <summary>
    /// The set-ID, self-check, reset and armor-life handlers each send a bare command with no
    /// arguments.
    /// </summary>
    void OnBtnSetID()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //设置ID 
            GMWidget.SendGMComment("-runesetid");
            Debug.Log("设置能量机关ID");
        }
    }

    void OnBtnSelfCheck()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //自检
            GMWidget.SendGMComment("-runeselfcheck");
            Debug.Log("能量机关自检");
        }
    }


    void OnBtnReset()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //重置
            GMWidget.SendGMComment("-runereset");
            Debug.Log("能量机关重置");
        }
    }

    void OnBtnArmorLifeCheck()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //装甲板寿命查询
            GMWidget.SendGMComment("-runearmorlife");
            Debug.Log("能量机关装甲寿命查询");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// Named integer codes 1, 2 and 3 for set-ID, self-check and reset.
/// </summary>
public class RuneSetIDType
{
  public const int SETID = 1;
  public const int SelfCheck = 2;
  public const int Reset = 3;
}

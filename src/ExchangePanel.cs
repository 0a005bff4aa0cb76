/*
 * Operator panel for one exchange station picked by index; its buttons send admin command strings
 * through GMWidget addressed to a fixed robot id, 13 for red and 113 otherwise. Each frame it
 * reads exchangeInfoPro[index], updates the connection icon, builds a list of fault texts and
 * shows motor temperatures. UpdateConnectState runs first and caches m_connect, which the later
 * steps use to decide whether to show data or blank it. UpdateStatusError also writes statuserror
 * back into the shared record. The file also defines the ExchangeOnline values and the numeric
 * ExchangeCommand codes used in those commands.
 */
using TMPro;
using UnityEngine;
/// <summary>
/// Values 1 and 2 are used directly as indexes into DataManager.exchangeInfoPro.
/// </summary>
public enum ExchangeIndex
{
    red = 1,
    blue = 2
}
public class ExchangePanel : MonoBehaviour
{
    public ExchangeIndex index;
    public Sprite onlineSprite;
    public Sprite offlineSprite;

    public SpriteRenderer connect;
    public TextMeshPro Status;
    public TextMeshPro StatusError;
    public TextMeshPro RollPT;
    public TextMeshPro PitchPT;
    public TextMeshPro TuchuangPT;
    
    public ComplexBtn ZeroFirstGear;
    public ComplexBtn BtnFirstGear;
    public ComplexBtn BtnSecondGear;
    public ComplexBtn BtnThirdGear;
    public ComplexBtn BtnFourGear;
    public ComplexBtn BtnReset;
    public ComplexBtn BtnClear;
    public ComplexBtn BtnStop;
    public ComplexBtn BtnTuiKuang;
    public ComplexBtn BtnRecover;
    public ComplexBtn BtnResetData;
    public ComplexBtn BtnSelfCheck;

    /// <summary>
    /// Starts at 0, equal to ExchangeOnline.Offline, so the error and temperature texts stay blank
    /// or "-" until an online record is seen.
    /// </summary>
    private int m_connect;
    private DataManager m_data;
    private int robotid;
    // Start is called before the first frame update
    void Start()
    {
        m_data = DataManager.Instance;
        robotid = (int)index;
        ZeroFirstGear.AddListener(OnZeroFirstGear);
        BtnFirstGear.AddListener(OnBtnFirstGear);
        BtnSecondGear.AddListener(OnBtnSecondGear);
        BtnThirdGear.AddListener(OnBtnThirdGear);
        BtnFourGear.AddListener(OnBtnFourGear);
        BtnReset.AddListener(OnBtnReset);
        BtnClear.AddListener(OnBtnClear);
        BtnStop.AddListener(OnBtnStop);
        BtnTuiKuang.AddListener(OnBtnTuiKuang);
        BtnRecover.AddListener(OnBtnRecover);
        BtnResetData.AddListener(OnBtnResetData);
        BtnSelfCheck.AddListener(OnBtnSelfCheck);
    }
    /// <summary>
    /// The five gear buttons send StartExchange with gear 0 to 4 as the parameter; the other action
    /// buttons send parameter 0.
    /// </summary>
    private void OnZeroFirstGear()
    {
        ControlExchange(ExchangeCommand.StartExchange, 0);
    }
    private void OnBtnFirstGear()
    {
        ControlExchange(ExchangeCommand.StartExchange, 1);
    }
    private void OnBtnSecondGear()
    {
        ControlExchange(ExchangeCommand.StartExchange, 2);
    }
    private void OnBtnThirdGear()
    {
        ControlExchange(ExchangeCommand.StartExchange, 3);
    }
    private void OnBtnFourGear()
    {
        ControlExchange(ExchangeCommand.StartExchange, 4);
    }

    private void OnBtnClear()
    {
        ControlExchange(ExchangeCommand.ClearPoint, 0);
    }
    private void OnBtnReset()
    {
        ControlExchange(ExchangeCommand.Reset, 0);
    }
    private void OnBtnStop()
    {
        ControlExchange(ExchangeCommand.EmergencyStop, 0);
    }
    private void OnBtnTuiKuang()
    {
        ControlExchange(ExchangeCommand.PushOre, 0);
    }
    private void OnBtnRecover()
    {
        ControlExchange(ExchangeCommand.StopRecover, 0);
    }
    /// <summary>
    /// 兑换站复位
    /// </summary>
    private void OnBtnResetData()
    {
        // For the red station this sends "-reset 13".
        string command = string.Format("-reset {0}", GetExchangeRobotID());
        GMWidget.SendGMComment(command);
    }
    private void OnBtnSelfCheck()
    {
        string command = string.Format("-exchangeproselfcheck {0}", GetExchangeRobotID());
        GMWidget.SendGMComment(command);
    }
    private void ControlExchange(int cmd, int param)
    {
        // Example: red station emergency stop gives "-exchangeproactionadmin 13 5 0", which is
        // also written to the log.
        string com = string.Format("-exchangeproactionadmin {0} {1} {2}", GetExchangeRobotID(), cmd, param);
        GMWidget.SendGMComment(com);
        Debug.Log(com);
    }
    /// <summary>
    /// 获取兑换站的玩家ID
    /// </summary>
    /// <returns></returns>
    public int GetExchangeRobotID()
    {
        // Any index other than red, blue included, maps to 113.
        if (index == ExchangeIndex.red)
            return 13;
        else
            return 113;
    }
    // Update is called once per frame
    void Update()
    {
        // UpdateConnectState must run first because the following steps read the m_connect value
        // it refreshes.
        UpdateConnectState();
        UpdateState();
        UpdateStatusError();
        UpdateTemperaTure();
    }

    private void UpdateState()
    {
        if (m_data.exchangeInfoPro[(int)index] == null)
        {
            return;
        }
        if (m_connect != (int)ExchangeOnline.Online)
        {
            return;
        }
    }
    void UpdateConnectState()
    {
        // With no record yet, m_connect keeps its previous value and the icon is left unchanged.
        if(m_data.exchangeInfoPro[(int)index] == null)
        {
            return;
        }
        m_connect = m_data.exchangeInfoPro[(int)index].is_online;
        if (m_connect == (int)ExchangeOnline.Online)
        {
            connect.sprite = onlineSprite;
        }
        else
        {
            connect.sprite = offlineSprite;
            // Going offline blanks the status texts so stale values are not shown.
            ClearUIData();
        }
    }
    private void UpdateStatusError()
    {
        if (m_connect != (int)ExchangeOnline.Online)
        {
            StatusError.text = string.Empty;
            return;
        }
        string info = string.Empty;
        var tempIndex = (int)index;
        // A nonzero arm error code is shown with its number, e.g. code 3 gives "[机械臂:Err3]".
        if (m_data.exchangeInfoPro[tempIndex].ArmErrorCode != 0)
        {
            info += "[机械臂:Err" + m_data.exchangeInfoPro[tempIndex].ArmErrorCode + "]";
        }
        if (m_data.exchangeInfoPro[tempIndex].RfidErrorCode == (int)ExchangeRfidStatus.offline)
        {
            info += "  [RFID状态: 离线]";
        }
        else if (m_data.exchangeInfoPro[tempIndex].RfidErrorCode == (int)ExchangeRfidStatus.no_card)
        {
            info += "  [RFID状态: 非矿石卡]";
        }
        else if (m_data.exchangeInfoPro[tempIndex].RfidErrorCode == (int)ExchangeRfidStatus.exchanged)
        {
            info += "  [RFID状态: 矿石被兑换]";
        }
        // An action state held for 10 seconds or more is reported with its state number;
        // status_durtion_time is advanced and reset by ExchangeStation.UpdateStatusTimer.
        if (m_data.exchangeInfoPro[tempIndex].RunningState == (int)Exchange2023ActionStatus.exchange ||
          m_data.exchangeInfoPro[tempIndex].RunningState == (int)Exchange2023ActionStatus.inward ||
          m_data.exchangeInfoPro[tempIndex].RunningState == (int)Exchange2023ActionStatus.clear ||
          m_data.exchangeInfoPro[tempIndex].RunningState == (int)Exchange2023ActionStatus.reset)
        {
            if (m_data.exchangeInfoPro[tempIndex].status_durtion_time >= 10f)
            {
                info += string.Format("  [动作{0}执行时长: 大于10秒]", m_data.exchangeInfoPro[tempIndex].RunningState);
            }
        }
        if (m_data.exchangeInfoPro[tempIndex].IrErrorCode == (int)IrErrorCode.mining_unavaliable)
        {
            info += "  [红外状态:到位触发，矿红外未触发]";
        }
        else if(m_data.exchangeInfoPro[tempIndex].IrErrorCode == (int)IrErrorCode.miningw_avaliable)
        {
            info += "  [红外状态:复位状态下红外触发]";
        }
        // TempAlertVal is the shared threshold and only a strictly higher reading is flagged, e.g.
        // with 80 a reading of 80 passes and 81 is reported.
        int cmpValue = m_data.exchangeInfoPro[tempIndex].TempAlertVal;
        if (m_data.exchangeInfoPro[tempIndex].TempRmMotorRoll > cmpValue)
        {
            info += "  [Roll轴电机温度过热]";
        }
        if (m_data.exchangeInfoPro[tempIndex].TempRmMotorPitch > cmpValue)
        {
            info += "  [Pitch轴电机温度过热]";
        }
        if (m_data.exchangeInfoPro[tempIndex].TempRmMotorPush > cmpValue)
        {
            info += "  [推矿电机温度过热]";
        }
        if (m_data.exchangeInfoPro[tempIndex].MotorPushState == (int)MotorPushUnitStatus.motor_unreset)
        {
            info += "  [推矿电机未复位]";
        }
        if (m_data.exchangeInfoPro[tempIndex].EmergencyState == (int)ExchangeEmergencyStopType.ControlEmergencyStop)
        {
            info += "  [软件紧急停止]";
        }
        else if (m_data.exchangeInfoPro[tempIndex].EmergencyState == (int)ExchangeEmergencyStopType.HardwareEmergencyStop)
        {
            info += "  [硬件紧急停止]";
        }
        StatusError.text = info;
        // The flag is written into the shared record so other readers of exchangeInfoPro see
        // whether this station has faults.
        if (info != string.Empty)
        {
            m_data.exchangeInfoPro[tempIndex].statuserror = (int)ExchangeStatusError.hasError;
        }
        else
        {
            m_data.exchangeInfoPro[tempIndex].statuserror = (int)ExchangeStatusError.noError;
        }
    }
    private void UpdateTemperaTure()
    {
        if (m_connect != (int)ExchangeOnline.Online)
        {
            RollPT.text = "-";
            PitchPT.text = "-";
            TuchuangPT.text = "-";
            return;
        }
        var tempIndex = (int)index;
        // Concatenating string.Empty turns each numeric temperature into text.
        RollPT.text = m_data.exchangeInfoPro[tempIndex].TempRmMotorRoll + string.Empty;
        PitchPT.text = m_data.exchangeInfoPro[tempIndex].TempRmMotorPitch + string.Empty;
        TuchuangPT.text = m_data.exchangeInfoPro[tempIndex].TempRmMotorPush + string.Empty;

    }
    /// <summary>
    /// 清零UI显示
    /// </summary>
    private void ClearUIData()
    {
        Status.text = "--";
        StatusError.text = string.Empty;
    }
}

/// <summary>
/// Values compared with the is_online field of exchange records.
/// </summary>
public class ExchangeOnline
{
    public const int Online = 1;
    public const int Offline = 0;
}
/// <summary>
/// Each code is the numeric cmd argument placed in the "-exchangeproactionadmin" command string.
/// </summary>
public class ExchangeCommand
{
    public static int StartExchange = 1;
    public static int QuitExchange = 2;
    public static int ConfirmExchange = 3;
    public static int ClearPoint = 4;
    public static int EmergencyStop = 5;
    public static int StopRecover = 6;
    public static int Reset = 0x07;
    public static int PushOre = 8;
}

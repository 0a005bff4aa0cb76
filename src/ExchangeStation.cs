/*
 * Summary widget for one exchange station picked by userid, which indexes exchangeInfoPro and
 * hasSupplyException directly. Each frame, when the server is connected and the record exists, it
 * updates the connection sprite, ore and coin counts, infrared warnings, a fault summary and a
 * timer of how long RunningState has stayed unchanged; otherwise Clear resets the display.
 * UpdateStatusError posts a short note to EnvWidget.AddError under the station's exchange envId,
 * so faults also appear in the global label, and sets statuserror and hasSupplyException. The
 * timer feeds the 10-second checks here and in ExchangePanel.
 */
using TMPro;
using UnityEngine;

public class ExchangeStation : MonoBehaviour
{//user 1 red 2 blue

    public byte userid;
    public SpriteRenderer connect;
    public TextMeshPro goldNum;
    public TextMeshPro silverNum;
    public TextMeshPro coinNum;
    public TextMeshPro ExchangeStationError;
    public TextMeshPro RadarError;
    private DataManager m_data;
    private byte m_connect;
    public ComplexBtn btnStop; 
    /// <summary>
    /// Last RunningState seen by UpdateStatusTimer; starts at 0.
    /// </summary>
    private int status;
    public string envName = "兑换站";

    // Use this for initialization
    void Start()
    {
        m_data = DataManager.Instance;
        btnStop.AddListener(OnBtnStop);
    }

    private void OnBtnStop()
    {
        // Without a server connection only a message box is shown and no command is sent.
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
            return;
        }
        // The same format string and arguments as ExchangePanel.ControlExchange use for
        // EmergencyStop with parameter 0, so both panels address the station alike.
        GMWidget.SendGMComment("-exchangeproactionadmin {0} {1} 0",  GetExchangeRobotID(), ExchangeCommand.EmergencyStop);
        Debug.Log(string.Format("-exchangeproactionadmin {0} {1} 0", GetExchangeRobotID(), ExchangeCommand.EmergencyStop));
    }

    public int GetExchangeRobotID()
    {
        if (userid == (byte)DefineUserID.Red)
            return 13;
        else
            return 113;
    }

    // Update is called once per frame
    void Update()
    {
        // The coin count is written before the server check; when the server is disconnected,
        // Clear overwrites it with "0" in the same frame.
        if (m_data.exchangeInfoPro[userid] != null)
        {
            coinNum.text = m_data.exchangeInfoPro[userid].coins_exchange.ToString();
        }
       
        if (!Utility.IsConnectServer() || m_data.exchangeInfoPro[userid] == null)
        {
            Clear();
            return;
        }
        // UpdateConncetion runs first so UpdateError reads the current m_connect.
        UpdateConncetion();
        UpdateState();
        UpdateError();
        UpdateStatusError();
        UpdateStatusTimer();
    }

    private void UpdateError()
    {
        string info = string.Empty;
        if (m_data.exchangeInfoPro[userid] == null)
        { return; }

        if (m_connect == ExchangeOnline.Offline)
        {
            return;
        }
        // An infrared state of 0 is reported as triggered, e.g. sensors 1 and 3 at 0 give "1号 3号
        // 红外被触发".
        if (m_data.exchangeInfoPro[userid].Ir1State == 0)
        {
            info += string.Format("{0}号 ", 1);
        }
        if (m_data.exchangeInfoPro[userid].Ir2State == 0)
        {
            info += string.Format("{0}号 ", 2);
        }
        if (m_data.exchangeInfoPro[userid].Ir3State == 0)
        {
            info += string.Format("{0}号 ", 3);
        }
        if (info != string.Empty)
        {
            ExchangeStationError.text = info + "红外被触发";
            // The yellow colour stays after the warning clears and is reset to white only by
            // Clear.
            ExchangeStationError.color = Color.yellow;
        }
        else
        {
            ExchangeStationError.text = string.Empty;
        }
    }

    private void UpdateState()
    {
        if (m_data.exchangeInfoPro[userid] == null)
        {
            return;
        }

        goldNum.text = m_data.exchangeInfoPro[userid].goldCount.ToString();
        silverNum.text = m_data.exchangeInfoPro[userid].silverCount.ToString();

    }

    private void UpdateConncetion()
    {
        if (m_data.exchangeInfoPro[userid] == null)
        {
            return;
        }
        m_connect = m_data.exchangeInfoPro[userid].is_online;
        if (m_connect == ExchangeOnline.Offline)
        {
            // Values other than Offline and Online leave the sprite unchanged.
            connect.sprite = SpritesManager.GetSprite_Static("robot_error");
        }
        if (m_connect == ExchangeOnline.Online)
        {
            connect.sprite = SpritesManager.GetSprite_Static("robot_suc");
        }
    }
    private void Clear()
    {
        goldNum.text = "0";
        silverNum.text = "0";
        coinNum.text = "0";
        ExchangeStationError.text = string.Empty;
        ExchangeStationError.color = Color.white;

        RadarError.text = string.Empty;
        RadarError.color = Color.white;
    }
    /// <summary>
    /// Red and blue map to their exchange envIds; any other userid gives E_ENVID_INVALID, which
    /// AddError ignores.
    /// </summary>
    private byte GetEnvId()
    {
        if (userid == (byte)DefineUserID.Red)
            return (byte)ENVID.E_ENVID_EXCHANGE_1;
        if (userid == (byte)DefineUserID.Blue)
            return (byte)ENVID.E_ENVID_EXCHANGE_2;
        return (byte)ENVID.E_ENVID_INVALID;
    }
    private void UpdateStatusError()
    {
        // When offline the posted error is cleared so the global label drops this station.
        m_connect = m_data.exchangeInfoPro[userid].is_online;
        if (m_connect != (int)ExchangeOnline.Online)
        {
            EnvWidget.AddError(GetEnvId(), string.Empty);
            m_data.hasSupplyException[userid] = false;
            return;
        }
        string info = string.Empty;
        if (m_data.exchangeInfoPro[userid].ArmErrorCode != 0)
        {
            info += "[机械臂:Err" + m_data.exchangeInfoPro[userid].ArmErrorCode + "]";
        }
        if (m_data.exchangeInfoPro[userid].RfidErrorCode == (int)ExchangeRfidStatus.offline)
        {
            info += "  [RFID状态: 离线]";
        }
        else if (m_data.exchangeInfoPro[userid].RfidErrorCode == (int)ExchangeRfidStatus.no_card)
        {
            info += "  [RFID状态: 非矿石卡]";
        }
        else if (m_data.exchangeInfoPro[userid].RfidErrorCode == (int)ExchangeRfidStatus.exchanged)
        {
            info += "  [RFID状态: 矿石被兑换]";
        }
        if (m_data.exchangeInfoPro[userid].RunningState == (int)Exchange2023ActionStatus.exchange ||
          m_data.exchangeInfoPro[userid].RunningState == (int)Exchange2023ActionStatus.inward ||
          m_data.exchangeInfoPro[userid].RunningState == (int)Exchange2023ActionStatus.clear ||
          m_data.exchangeInfoPro[userid].RunningState == (int)Exchange2023ActionStatus.reset)
        {
            if (m_data.exchangeInfoPro[userid].status_durtion_time >= 10f)
            {
                info += "  [动作执行时长: 大于10秒]";
            }
        }
        int cmpValue = m_data.exchangeInfoPro[userid].TempAlertVal;
        if (m_data.exchangeInfoPro[userid].TempRmMotorRoll > cmpValue)
        {
            info += "  [Roll轴电机温度过热]";
        }
        if (m_data.exchangeInfoPro[userid].TempRmMotorPitch > cmpValue)
        {
            info += "  [Pitch轴电机温度过热]";
        }
        if (m_data.exchangeInfoPro[userid].TempRmMotorPush > cmpValue)
        {
            info += "  [推矿电机温度过热]";
        }
        if (m_data.exchangeInfoPro[userid].MotorPushState == (int)MotorPushUnitStatus.motor_unreset)
        {
            info += "  [推矿电机未复位]";
        }
        if (m_data.exchangeInfoPro[userid].EmergencyState == (int)ExchangeEmergencyStopType.ControlEmergencyStop)
        {
            info += "  [软件紧急停止]";
        }
        else if (m_data.exchangeInfoPro[userid].EmergencyState == (int)ExchangeEmergencyStopType.HardwareEmergencyStop)
        {
            info += "  [硬件紧急停止]";
        }
        var name = "";
        if (userid == (int)DefineUserID.Red)
            name = "红";
        else
            name = "蓝";
        if (info != string.Empty)
        {
            m_data.exchangeInfoPro[userid].statuserror = (int)ExchangeStatusError.hasError;
            // Only a short pointer to the sub-panel goes to the global label; the detailed texts
            // are built the same way in ExchangePanel.
            EnvWidget.AddError(GetEnvId(),string.Format("[{0}兑换站:子面板看异常]",name));
            m_data.hasSupplyException[userid] = true;
        }
        else
        {
            m_data.exchangeInfoPro[userid].statuserror = (int)ExchangeStatusError.noError;
            EnvWidget.AddError(GetEnvId(), string.Empty);
            m_data.hasSupplyException[userid] = false;
        }
    }

    private void UpdateStatusTimer()
    {
        if (m_data.exchangeInfoPro[userid] == null)
        {
            return;
        }
        if (m_data.exchangeInfoPro[userid].is_online != (int)ExchangeOnline.Online)
        {
            return;
        }
        // While RunningState is unchanged, frame time is added until the total reaches 10000
        // seconds; any change stores the new state and restarts from 0. Example: a state held for
        // 12 seconds reads about 12 and trips the 10-second checks.
        if (status == m_data.exchangeInfoPro[userid].RunningState)
        {
            if (m_data.exchangeInfoPro[userid].status_durtion_time < 10000f)
            {
                m_data.exchangeInfoPro[userid].status_durtion_time += Time.deltaTime;
            }
        }
        else
        {
            status = m_data.exchangeInfoPro[userid].RunningState;
            m_data.exchangeInfoPro[userid].status_durtion_time = 0f;
        }
    }

}

/*
 * Builds a status label each frame from per-device error texts that other components post through
 * the static AddError, and checks whether every field device recorded in DataManager is online.
 * AddError writes into an array indexed by envId on the instance saved in Start, so calls made
 * before Start runs, or with an id outside the valid range, are dropped. The joined text and the
 * online check together set the label and DataManager.env_exception. CheckEnvOnline separately
 * raises an offline warning once near the end of the pre-match countdown and once during the game,
 * and game progress notifications re-arm both warnings.
 */
using System.Text;
using UnityEngine;

public class EnvWidget : MonoBehaviour
{
    /// <summary>
    /// The most recent instance to run Start; AddError writes through it and returns without effect
    /// while it is null.
    /// </summary>
    private static EnvWidget m_self;

    public ComplexBtn openSupply;
    public ComplexBtn openRune;
    public ComplexBtn openAirport;
    public ComplexBtn openSafety;
    public ComplexBtn openExchange;
    public TMPro.TextMeshPro errorLabel;

    /// <summary>
    /// One error text per envId; a null or empty slot means that device has nothing to report.
    /// </summary>
    string[] errorArr;
    private DataManager m_data;
    /// <summary>
    /// One-shot warning flags: true allows the offline message box, showing it clears the flag, and
    /// OnGameProgressNotify sets it again.
    /// </summary>
    private bool check_in_prepare;
    private bool check_in_game;
    void Start()
    {
        m_self = this;
        m_data = DataManager.Instance;
        // Slots are indexed directly by envId.
        errorArr = new string[(int)ENVID.E_ENVID_MAX];
        openRune.AddListener(OnOpenRunePanel);
        openSafety.AddListener(OnOpenSafetyPanel);
        openSupply.AddListener(OnOpenSupplyPanel);
        openAirport.AddListener(OnOpenAirportPanel);
        openExchange.AddListener(OnOpenExchange);
        check_in_prepare = true;
        check_in_game = true;
        // Progress notifications arrive through the main loop and re-arm the one-shot warnings in
        // CheckEnvOnline.
        ThreadPool.MainLoop.RegisterMessage(EventDef.GameProgressNotify, OnGameProgressNotify);
    }
    private void OnGameProgressNotify(GameProgressNotify ev)
    {
        // Entering the game phase re-arms only the in-game warning; entering pre-matching re-arms
        // only the countdown warning.
        if (ev.curProgress == (int)GameState.Gameing)//比赛开始
        {
            check_in_game = true;
        }
        else if(ev.curProgress == (int)GameState.PreMatching)//比赛开始准备
        {
            check_in_prepare = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        UpdateErrorLabel();
        CheckEnvOnline();
    }
    private void CheckEnvOnline()
    {
        // The countdown check runs only while leftTime is between 3 and 30 inclusive, so leftTime
        // 30 or 3 is checked but 31 or 2 is not.
        if (check_in_prepare  && m_data.progress == (byte)GameState.PreMatching && m_data.leftTime <= 30 && m_data.leftTime >= 3) 
        {
            if (!CheckAllDeviceOnline())
            {
                UIWidgetFactory.ShowMessageBoxStaticMask(string.Format("场地道具离线，请及时处理"));
                // Clearing the flag limits the warning to one box until the next PreMatching
                // notification.
                check_in_prepare = false;
            }
        }
        if (check_in_game && m_data.progress == (byte)GameState.Gameing)
        {
            if (!CheckAllDeviceOnline())
            {
                UIWidgetFactory.ShowMessageBoxStaticMask(string.Format("场地道具离线，请及时处理"));
                check_in_game = false;
            }
        }
    }
    public static void AddError(byte envId, string text)
    {
        if (m_self == null || m_self.errorArr == null)
        {
            return;
        }
        // Valid ids lie strictly between E_ENVID_INVALID and E_ENVID_MAX, which keeps the index
        // inside the array sized E_ENVID_MAX.
        if (envId <= (byte)ENVID.E_ENVID_INVALID || envId >= (byte)ENVID.E_ENVID_MAX)
        {
            return;
        }

        if (m_self.errorArr[envId] == text)
        {
            return;
        }

        // An empty text clears the slot, so a device that recovers drops out of the label on the
        // next frame.
        m_self.errorArr[envId] = text;
    }
    void UpdateErrorLabel()
    {
        StringBuilder sb = new StringBuilder();
        // Non-empty texts are joined with a trailing space each, e.g. slots "A" and "B" give "A B
        // ".
        for (int i = (int)ENVID.E_ENVID_INVALID + 1; i < (int)ENVID.E_ENVID_MAX; i++)
        {
            if (errorArr[i] == null)
            {
                continue;
            }
            if (errorArr[i] == string.Empty)
            {
                continue;
            }
            sb.Append(errorArr[i] + " ");
        }
        string result = sb.ToString();
        // No reported errors shows the green all-clear text, but an offline device still appends a
        // red note and marks env_exception.
        if(result == string.Empty)
        {
            errorLabel.text = "<#00FF00FF>所有在线场地设备无异常</color>";
            if (!CheckAllDeviceOnline())
            {
                m_data.env_exception = true;
                errorLabel.text += "<#FF0000FF> ,存在离线设备</color>";
            }
            else
            {
                m_data.env_exception = false;
            }
        }
        else
        {
            // Any reported error marks env_exception whether or not every device is online.
            m_data.env_exception = true;
            if (!CheckAllDeviceOnline())
            {

                errorLabel.text = "[<#FF0000FF> 存在离线设备</color>]" + sb.ToString();
            }
            else
            {
                errorLabel.text = sb.ToString();
            }
        }
    }
    /// <summary>
    /// Returns false at once when any of the null-checked records is missing; otherwise checks
    /// every connection field and returns false if any one is not online, with connect, isconnect
    /// and online fields counting as online only when equal to 1.
    /// </summary>
    public bool CheckAllDeviceOnline()
    {
        bool result = true;

        if (m_data.runeInfo[(int)RuneIndex.red] == null || m_data.runeInfo[(int)RuneIndex.blue] == null)
        {
            return false;
        }
        if (m_data.supplyStatus[(int)SupplyProtectIndex.red] == null || m_data.supplyStatus[(int)
            SupplyProtectIndex.blue] == null)
        {
            return false;
        }
        if (m_data.gripper == null)
        {
            return false;
        }
        if (m_data.exchangeInfoPro[(int)ExchangeIndex.red] == null || m_data.exchangeInfoPro[(int)ExchangeIndex.blue] == null)
        {
            return false;
        }
        if (m_data.runeInfo[(int)RuneIndex.red].connect != 1 ||
            m_data.runeInfo[(int)RuneIndex.blue].connect != 1)
        {
            result = false;
        }

        if (m_data.supplyStatus[(int)SupplyProtectIndex.red].connect != 1 ||
            m_data.supplyStatus[(int)SupplyProtectIndex.blue].connect != 1)
        {
            result = false;
        }
        if (m_data.supplyStatus[(int)SupplyProtectIndex.red_down].connect != 1 ||
            m_data.supplyStatus[(int)SupplyProtectIndex.blue_down].connect != 1)
        {
            result = false;
        }
        if (m_data.gripper.isconnect != 1)
        {
            result = false;
        }
        if (m_data.exchangeInfoPro[(int)ExchangeIndex.red].is_online != ExchangeOnline.Online ||
            m_data.exchangeInfoPro[(int)ExchangeIndex.blue].is_online != ExchangeOnline.Online)
        {
            result = false;
        }
        if (m_data.flycat[(int)DefineUserID.Red].online != 1 ||
            m_data.flycat[(int)DefineUserID.Blue].online != 1)
        {
            result = false;
        }

        if (m_data.baseRobotDevStatus[(int)DefineUserID.Red].online != 1 ||
            m_data.baseRobotDevStatus[(int)DefineUserID.Blue].online != 1)
        {
            result = false;
        }

        if (m_data.outpostDevStatus[(int)DefineUserID.Red].online != OutpostOnline.Online ||
            m_data.outpostDevStatus[(int)DefineUserID.Blue].online != OutpostOnline.Online)
        {
            result = false;

        }
        if (m_data.siloDevStatus[(int)DefineUserID.Red].online != 1 ||
           m_data.siloDevStatus[(int)DefineUserID.Blue].online != 1)
        {
            result = false;

        }
        return result;
    }


    /// <summary>
    /// Each button opens its device panel through PannelManager by prefab path.
    /// </summary>
    private void OnOpenSupplyPanel()
    {
        PannelManager.CreatePannel("Prefabs/EnvWidget/SupplyInfoWidget", true);
    }

    private void OnOpenRunePanel()
    {
        PannelManager.CreatePannel("Prefabs/EnvWidget/RunePanel", true);
    }

    private void OnOpenAirportPanel()
    {
        PannelManager.CreatePannel("Prefabs/EnvWidget/flycat2022", true);
    }

    private void OnOpenExchange()
    {
        PannelManager.CreatePannel("Prefabs/EnvWidget/Exchange", true);

    }
    private void OnOpenSafetyPanel()
    {
        PannelManager.CreatePannel("Prefabs/EnvWidget/flycat2022", true);
    }
}

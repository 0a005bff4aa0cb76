/*
 * Status and control panel for one rune unit, chosen by userid. Each frame Update reads
 * runeInfo[userid]. When the unit is disconnected, it shows the offline state and stops. Otherwise
 * it refreshes the state label on change, and once m_timing has passed one second it also rebuilds
 * the error label. Each of the six buttons checks the server connection and then sends a '-rune'
 * or '-bigrune' command with userid and a state code.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// 能量机关控制面板单元
/// </summary>
public class RunePanelItem : MonoBehaviour
{
    public byte userid;
    public SpriteRenderer connect;
    public TextMeshPro state;
    public ComplexBtn disableBtn;
    public ComplexBtn activableBtn;
    public ComplexBtn achievedBtn;
    public ComplexBtn disableSmallBtn;
    public ComplexBtn activableSmallBtn;
    public ComplexBtn achievedSmallBtn;
    public TextMeshPro errorLabel;
    /// <summary>
    /// Last connect byte read; only 1 counts as connected.
    /// </summary>
    private byte m_connect;
    private byte m_state;
    private float m_timing;
    DataManager m_data;

    // Use this for initialization
    void Start()
    {
        m_data = DataManager.Instance;
        disableBtn.AddListener(OnDisableRune);
        activableBtn.AddListener(OnActivableRune);
        achievedBtn.AddListener(OnAchievedRune);
        disableSmallBtn.AddListener(OnDisableSmallRune);
        activableSmallBtn.AddListener(OnActivableSmallRune);
        achievedSmallBtn.AddListener(OnActiveSmallRune);
    }

    // Update is called once per frame
    void Update()
    {
        // When offline, neither the state, the timer nor the error label is touched, so the error
        // label keeps its last text.
        if (!UpdateConnection())
            return;

        UpdateState();
        m_timing += Time.deltaTime;
        // Time accrues only on connected frames, so the error label is not built until more than
        // one second of such frames has passed.
        if (m_timing > 1)
        {
            UpdateErrorLabel();
        }
    }

    //检查连接
    bool UpdateConnection()
    {
        // runeInfo is indexed directly by userid, so userid must be a valid index into it.
        m_connect = m_data.runeInfo[userid].connect;
        if (m_connect == 1)
        {
            // The sprite is fetched by name from SpritesManager on every connected frame.
            connect.sprite = SpritesManager.GetSprite_Static("robot_suc");//1  连接
            return true;
        }
        else//不连接
        {
            Offline();
            return false;
        }
    }
    //离线
    void Offline()
    {
        // Resetting m_state to 0 makes UpdateState repaint after reconnection whenever the
        // reported state is not 0.
        m_state = 0;
        state.text = "不可激活";
        connect.sprite = SpritesManager.GetSprite_Static("robot_error");
    }

    void UpdateState()
    {
        // Comparing with the cached m_state means the label is rewritten only on a change. For
        // example, a change from 3 to 4 rewrites it once, and later frames at 4 do nothing.
        if (m_state != m_data.runeInfo[userid].state)
        {
            m_state = m_data.runeInfo[userid].state;

            // States 1 and 6 map to the same text. Values outside 1 to 10 leave the text unchanged
            // but are still cached.
            switch (m_state)
            {
                case 1:
                    state.text = "不可激活";
                    break;
                case 7:
                    state.text = "大可激活";
                    break;
                case 8:
                    state.text = "大激活中";
                    break;
                case 9:
                    state.text = "大已激活";
                    break;
                case 2:
                    state.text = "小可激活";
                    break;
                case 3:
                    state.text = "小激活中";
                    break;
                case 4:
                    state.text = "小已激活";
                    break;
                case 6:
                    state.text = "不可激活";
                    break;
                case 5:
                    state.text = "小冷却中";
                    break;
                case 10:
                    state.text = "大冷却中";
                    break;
                default:
                    break;
            }
        }
    }

    void UpdateErrorLabelOld()
    {
        m_timing = 0;
        if (m_data.runeInfo[userid].error == 0)
        {
            if (!string.IsNullOrEmpty(errorLabel.text))
            {
                errorLabel.text = string.Empty;
            }
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            bool isFirstLabel = false;
            if (m_data.runeInfo[userid].armor0 == 1)
            {
                sb.Append("装甲板0");
                isFirstLabel = true;
            }

            if (m_data.runeInfo[userid].armor1 == 1)
            {
                if (isFirstLabel)
                {
                    sb.Append("1");
                }
                else
                {
                    sb.Append("装甲板1");
                }
                isFirstLabel = true;
            }

            if (m_data.runeInfo[userid].armor2 == 1)
            {
                if (isFirstLabel)
                {
                    sb.Append("2");
                }
                else
                {
                    sb.Append("装甲板2");
                }
                isFirstLabel = true;
            }

            if (m_data.runeInfo[userid].armor3 == 1)
            {
                if (isFirstLabel)
                {
                    sb.Append("3");
                }
                else
                {
                    sb.Append("装甲板3");
                }
                isFirstLabel = true;
            }

            if (m_data.runeInfo[userid].armor4 == 1)
            {
                if (isFirstLabel)
                {
                    sb.Append("4");
                }
                else
                {
                    sb.Append("装甲板4");
                }
                isFirstLabel = true;
            }

            if (isFirstLabel)
            {
                sb.Append("号离线 ");
            }


            if (m_data.runeInfo[userid].motor == 1)
            {
                sb.Append("状态异常 ");
            }

            string str = sb.ToString();
            errorLabel.text = str;
        }
    }

    void UpdateErrorLabel()
    {
        // Error 0 empties the label, checking first so an already empty label is not rewritten.
        if (m_data.runeInfo[userid].error == 0)
        {
            if (!string.IsNullOrEmpty(errorLabel.text))
            {
                errorLabel.text = string.Empty;
            }
        }
        else
        {
            // A new builder is made on each call, and its result replaces the label text whole
            // rather than being appended to it.
            StringBuilder sb = new StringBuilder();

            // Armor fields equal to 1 are gathered first. The first match writes the full label
            // and later ones only their digit, so armors 0 and 2 give '装甲板02号功能异常 '.
            bool isFirstLabel = false;
            if (m_data.runeInfo[userid].armor0 == 1)
            {
                sb.Append("装甲板0");
                isFirstLabel = true;
            }

            if (m_data.runeInfo[userid].armor1 == 1)
            {
                if (isFirstLabel)
                {
                    sb.Append("1");
                }
                else
                {
                    sb.Append("装甲板1");
                }
                isFirstLabel = true;
            }

            if (m_data.runeInfo[userid].armor2 == 1)
            {
                if (isFirstLabel)
                {
                    sb.Append("2");
                }
                else
                {
                    sb.Append("装甲板2");
                }
                isFirstLabel = true;
            }

            if (m_data.runeInfo[userid].armor3 == 1)
            {
                if (isFirstLabel)
                {
                    sb.Append("3");
                }
                else
                {
                    sb.Append("装甲板3");
                }
                isFirstLabel = true;
            }

            if (m_data.runeInfo[userid].armor4 == 1)
            {
                if (isFirstLabel)
                {
                    sb.Append("4");
                }
                else
                {
                    sb.Append("装甲板4");
                }
                isFirstLabel = true;
            }

            if (isFirstLabel)
            {
                // The suffix is added once after the group, and only if at least one armor was
                // listed.
                sb.Append("号功能异常 ");
            }


            // A second pass gathers armors equal to 255 in the same way and ends with '号离线 '.
            // Values other than 1 and 255 are not listed.
            bool isFirstOffLineLabel = false;

            if (m_data.runeInfo[userid].armor0 == 255)
            {
                sb.Append("装甲板0");
                isFirstOffLineLabel = true;
            }

            if (m_data.runeInfo[userid].armor1 == 255)
            {
                if (isFirstOffLineLabel)
                {
                    sb.Append("1");
                }
                else
                {
                    sb.Append("装甲板1");
                }
                isFirstOffLineLabel = true;
            }

            if (m_data.runeInfo[userid].armor2 == 255)
            {
                if (isFirstOffLineLabel)
                {
                    sb.Append("2");
                }
                else
                {
                    sb.Append("装甲板2");
                }
                isFirstOffLineLabel = true;
            }

            if (m_data.runeInfo[userid].armor3 == 255)
            {
                if (isFirstOffLineLabel)
                {
                    sb.Append("3");
                }
                else
                {
                    sb.Append("装甲板3");
                }
                isFirstOffLineLabel = true;
            }

            if (m_data.runeInfo[userid].armor4 == 255)
            {
                if (isFirstOffLineLabel)
                {
                    sb.Append("4");
                }
                else
                {
                    sb.Append("装甲板4");
                }
                isFirstOffLineLabel = true;
            }

            if (isFirstOffLineLabel)
            {
                sb.Append("号离线 ");
            }


            // A motor value of 1 adds a final '状态异常 ' part. If no field matched, the label is set
            // to empty text even though the error flag is non-zero.
            if (m_data.runeInfo[userid].motor == 1)
            {
                sb.Append("状态异常 ");
            }

            string str = sb.ToString();
            errorLabel.text = str;
        }
    }


    void OnStopRune()
    {
        OnSendStopProto();
    }

    /// <summary>
    /// Sends state code 1 for this userid; OnDisableSmallRune sends the same code.
    /// </summary>
    void OnDisableRune()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //不可激活
            GMWidget.SendGMComment("-rune {0} {1}", userid, 1);
        }
    }

    /// <summary>
    /// Code 7 is the state that UpdateState shows as '大可激活'.
    /// </summary>
    void OnActivableRune()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //可激活
            GMWidget.SendGMComment("-rune {0} {1}", userid, 7);
        }
    }

    /// <summary>
    /// Uses the '-bigrune' command with code 9 and a fixed third argument of 50.
    /// </summary>
    void OnAchievedRune()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //大已激活
            GMWidget.SendGMComment("-bigrune {0} {1} 50", userid, 9);
        }
    }

    /// <summary>
    /// Code 4 is the state that UpdateState shows as '小已激活'.
    /// </summary>
    void OnActiveSmallRune()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //已激活
            GMWidget.SendGMComment("-rune {0} {1}", userid, 4);
        }
    }

    /// <summary>
    /// Code 2 is the state that UpdateState shows as '小可激活'.
    /// </summary>
    void OnActivableSmallRune()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //可激活
            GMWidget.SendGMComment("-rune {0} {1}", userid, 2);
        }
    }

    /// <summary>
    /// Uses the same code 1 as OnDisableRune, so both disable buttons send an identical command.
    /// </summary>
    void OnDisableSmallRune()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //不可激活小符
            GMWidget.SendGMComment("-rune {0} {1}", userid, 1);
        }
    }

    /// <summary>
    /// Sends code 11 to units 1 and 2 whatever this item's own userid is, then confirms with a
    /// message box. The early return skips both sends and the confirmation when the server is not
    /// connected.
    /// </summary>
    void OnSendStopProto()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
            return;
        }
        GMWidget.SendGMComment("-rune {0} {1}", 1, 11);
        GMWidget.SendGMComment("-rune {0} {1}", 2, 11);
        UIWidgetFactory.ShowMessageBox("已发送紧急停止请求");
    }
}

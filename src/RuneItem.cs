/*
 * Shows the status of one rune unit, selected by userid and read each frame from runeInfo in
 * DataManager. Update checks the connect flag first; when offline, it resets the cached values and
 * labels and skips the rest. When online, the state, round and countdown labels are rewritten only
 * when their cached byte differs from the new value. The armor fields are turned into an error
 * message that is sent to EnvWidget under an id fixed by userid.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// 能量机关状态面板单元
/// </summary>
public class RuneItem : MonoBehaviour
{
    public byte userid;
    public string envName;
    public SpriteRenderer connect;
    public TextMeshPro state;
    public TextMeshPro round;
    public TextMeshPro timedown;
    private byte m_connect;
    private byte m_state;
    private byte m_round;
    private byte m_time;
    DataManager m_data;

    void Start()
    {
        m_data = DataManager.Instance;
    }

    void Update()
    {
        if (!UpdateConnection())
            return;

        // UpdateState must come before UpdateTimeDown, which decides visibility from the m_state
        // value cached this frame.
        UpdateState();
        UpdateRound();
        UpdateTimeDown();
        UpdateErrorLabel();
    }

    bool UpdateConnection()
    {
        // runeInfo is indexed directly by userid, so userid must be a valid index into it.
        m_connect = m_data.runeInfo[userid].connect;
        if (m_connect == 1)
        {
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
        // Zeroing the caches forces a repaint after reconnection for any value other than 0. A
        // reported value of 0 keeps the offline texts.
        m_round = 0;
        m_state = 0;
        m_time = 0;
        round.text = "点亮灯臂数：0";
        state.text = "不可激活";
        timedown.text = string.Empty;
        connect.sprite = SpritesManager.GetSprite_Static("robot_error");
    }

    void UpdateState()
    {
        if (m_state != m_data.runeInfo[userid].state)
        {
            m_state = m_data.runeInfo[userid].state;

            // States 1 and 6 share the same text. A value outside 1 to 10 keeps the old text but
            // is still cached, so it is not reconsidered until it changes.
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

    void UpdateRound()
    {
        // Example: with 2 cached and a new round of 3, the label becomes '点亮灯臂数：3'; while the
        // round stays at 3, the label is left alone.
        if (m_round != m_data.runeInfo[userid].round)
        {
            m_round = m_data.runeInfo[userid].round;
            round.text = "点亮灯臂数：" + m_round;
        }
    }

    void UpdateTimeDown()
    {
        // The countdown is shown only in states 9 and 4. In every other state the label is
        // emptied, and the text is checked first so an empty label is not rewritten.
        if (m_state != 9 && m_state != 4)
        {
            if (!string.IsNullOrEmpty(timedown.text))
            {
                timedown.text = string.Empty;
            }
            // Reset so the countdown repaints when the activated state returns.
            m_time = 0;
            return;
        }

        if (m_time != m_data.runeInfo[userid].time)
        {
            m_time = m_data.runeInfo[userid].time;
            timedown.text = m_time + string.Empty;
        }
    }

    void UpdateErrorLabel()
    {

        // An error flag of 0 clears this unit's entry; otherwise a message is built from the five
        // armor fields.
        if (m_data.runeInfo[userid].error == 0)
        {
            EnvWidget.AddError(GetEnvId(), string.Empty);
        }
        else
        {
            StringBuilder sb = new StringBuilder();

            // Example: with envName 'X', the message starts with 'X:' and the armor groups follow
            // directly, each ending in a trailing space.
            sb.Append(envName + ":");

            // The first matching armor writes the full label and later ones append only their
            // digit. For example, armors 1 and 3 at value 1 give '装甲板13号功能异常 '.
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
                sb.Append("号功能异常 ");
            }


            bool isFirstOffLineLabel = false;

            // A second pass does the same for the value 255. For example, armors 0 and 4 at 255
            // give '装甲板04号离线 '. Values other than 1 and 255 add nothing.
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

            string str = sb.ToString();
            // If no armor matched, only the prefix is left, and the entry is cleared instead of
            // showing a bare name.
            if (str == envName + ":")
            {
                EnvWidget.AddError(GetEnvId(), string.Empty);
            }
            else
            {
                EnvWidget.AddError(GetEnvId(), str);
            }
        }
    }

    /// <summary>
    /// userid 1 maps to 7, 2 maps to 8, and any other value maps to 0.
    /// </summary>
    byte GetEnvId()
    {
        if(userid == 1)
        {
            return 7;
        }
        if(userid == 2)
        {
            return 8;
        }
        return 0;
    }
}

/*
 * Drives one door row on a status panel. Each frame it reads the motodoorDevStatus entry for
 * teamId from DataManager and sets the connection sprite, the mode label and the status label from
 * it. The open and close buttons send '-motodoor' with teamId and 0 or 1. While offline,
 * UpdateConnection calls ClearUIData on every frame, which clears this door's EnvWidget entry.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MotoDoorItem : MonoBehaviour
{
    public int teamId;
    public string envName;
    public SpriteRenderer connect;
    public Sprite onlineSprite;
    public Sprite offlineSprite;
    public TextMeshPro status;
    public TextMeshPro mode;
    public TextMeshPro errorcode;
    public ComplexBtn OpenBtn;
    public ComplexBtn CloseBtn;

    DataManager m_data;
    int m_connect;
    int m_state;
    int m_errorcode;

    void Start()
    {
        m_data = DataManager.Instance;
        OpenBtn.AddListener(OnOpenBtn);
        CloseBtn.AddListener(OnCloseBtn);
    }

    void OnCloseBtn()
    {
        GMWidget.SendGMComment("-motodoor {0} {1}", teamId, 1);
    }

    void OnOpenBtn()
    {
        GMWidget.SendGMComment("-motodoor {0} {1}", teamId, 0);
    }

    void Update()
    {
        UpdateConnection();
        UpdateState();
        UpdateErrorCode();
    }

    /// <summary>
    /// Only the values 0 and 1 change the label; any other error value leaves the previous text in
    /// place.
    /// </summary>
    void UpdateErrorCode()
    {
        m_errorcode = m_data.motodoorDevStatus[teamId].error;
        if (m_errorcode == 1)
        {
            status.text = "错误";
        }
        if (m_errorcode == 0)
        {
            status.text = "正常";
        }
    }

    void UpdateConnection()
    {
        m_connect = m_data.motodoorDevStatus[teamId].online;
        if (m_connect == 1)
        {
            connect.sprite = onlineSprite;
        }
        else
        {
            connect.sprite = offlineSprite;
            ClearUIData();
        }
    }

    void UpdateState()
    {
        m_state = m_data.motodoorDevStatus[teamId].door_is_open;
        if (m_state == 0)
        {
            mode.text = "打开";
        }
        if (m_state == 1)
        {
            mode.text = "关闭";
        }
    }
    void ClearUIData()
    {
        EnvWidget.AddError(GetEnvId(), string.Empty);
    }

    /// <summary>
    /// Maps teamId to the id passed to EnvWidget.AddError: 1 gives 16, 2 gives 17, and any other
    /// team gives 0.
    /// </summary>
    byte GetEnvId()
    {
        //左侧门
        if (teamId == 1)
        {
            return 16;
        }
        //右侧门
        if (teamId == 2)
        {
            return 17;
        }
        return 0;
    }

}

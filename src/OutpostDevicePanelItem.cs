/*
 * Control panel for one outpost. Start picks the robot id from outpostindex and binds eight
 * buttons. Each button ends in a '-outpostdev' command sent through ControlOutpost or
 * ControlOutpostHalfSpeed, and the command is also logged. Update refreshes the connection sprite
 * and then the rotation text from outpostDevStatus; the offline branch resets the text to '--'.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OutpostDevicePanelItem : MonoBehaviour
{
    public OutPostIndex outpostindex;

    public Sprite onlineSprite;
    public Sprite offlineSprite;
    public SpriteRenderer connect;
    public TextMeshPro rotationStatus;

    public ComplexBtn BtnRotateFoward;
    public ComplexBtn BtnRotateBack;
    public ComplexBtn BtnRotateHalfFoward;
    public ComplexBtn BtnRotateHalfBack;

    public ComplexBtn BtnReset;
    public ComplexBtn BtnStop;
    public ComplexBtn BtnPowerOn;
    public ComplexBtn BtnPowerOff;

    int m_connect;
    DataManager m_data;
    int robotid;


    void Start () {
        m_data = DataManager.Instance;
        // Only red selects S_OUTPOST_RED; every other value falls through to the blue id.
        if(outpostindex == OutPostIndex.red)
        {
            robotid = HeroRobotLaunchConfig.S_OUTPOST_RED;
        }
        else
        {
            robotid = HeroRobotLaunchConfig.S_OUTPOST_BLUE;
        }
        BtnRotateFoward.AddListener(OnBtnRotateFoward);
        BtnRotateBack.AddListener(OnBtnRotateBack);
        BtnRotateHalfFoward.AddListener(OnBtnRotateHalfFoward);
        BtnRotateHalfBack.AddListener(OnBtnRotateHalfBack);
        BtnReset.AddListener(OnBtnReset);
        BtnStop.AddListener(OnBtnStop);
        BtnPowerOn.AddListener(OnBtnPowerOn);
        BtnPowerOff.AddListener(OnBtnPowerOff);
    }

    /// <summary>
    /// Power-on sends code 6 and power-off sends code 5; the rotation, reset and stop buttons use
    /// codes 1 to 4.
    /// </summary>
    void OnBtnPowerOn()
    {
        ControlOutpost(6);
    }

    void OnBtnPowerOff()
    {
        ControlOutpost(5);
    }

    void OnBtnRotateFoward()
    {
        ControlOutpost(1);
    }

    void OnBtnRotateBack()
    {
        ControlOutpost(2);
    }

    /// <summary>
    /// The half-speed buttons reuse codes 1 and 2 and add a third argument of 0.5.
    /// </summary>
    void OnBtnRotateHalfFoward()
    {
        ControlOutpostHalfSpeed(1, 0.5f);
    }
    
    void OnBtnRotateHalfBack()
    {
        ControlOutpostHalfSpeed(2, 0.5f);
    }

    void OnBtnReset()
    {
        ControlOutpost(3);
    }

    void OnBtnStop()
    {
        ControlOutpost(4);
    }

    void ControlOutpost(int cmd)
    {
        //-outpostdev robot_id control_code 
        string cmdStr = string.Format("-outpostdev {0} {1}", robotid, cmd);
        GMWidget.SendGMComment(cmdStr);
        Debug.Log(cmdStr);
    }

    /// <summary>
    /// Example: robotid R, cmd 2 and speed 0.5 give '-outpostdev R 2 0.5'. string.Format writes the
    /// float with the current culture's decimal separator.
    /// </summary>
    void ControlOutpostHalfSpeed(int cmd, float speed)
    {
        //-outpostdev robot_id control_code
        string cmdStr = string.Format("-outpostdev {0} {1} {2}", robotid, cmd, speed);
        GMWidget.SendGMComment(cmdStr);
        Debug.Log(cmdStr);
    }

    void Update () {
        // Connection runs first, because UpdateRotationState returns early based on the m_connect
        // value it stores.
        UpdateConnectState();
        UpdateRotationState();
    }

    void UpdateRotationState()
    {
        if(m_connect != OutpostOnline.Online)
        {
            return;
        }

        // Codes outside 0 to 3 leave the last text shown.
        if(m_data.outpostDevStatus[(int)outpostindex].status_code == 0)
        {
            rotationStatus.text = "空闲";
        }
        else if(m_data.outpostDevStatus[(int)outpostindex].status_code == 1)
        {
            rotationStatus.text = "顺时针旋转";
        }
        else if (m_data.outpostDevStatus[(int)outpostindex].status_code == 2)
        {
            rotationStatus.text = "逆时针旋转";
        }
        else if (m_data.outpostDevStatus[(int)outpostindex].status_code == 3)
        {
            rotationStatus.text = "复位中";
        }
    }

    void UpdateConnectState()
    {
        m_connect = m_data.outpostDevStatus[(int)outpostindex].online;

        if (m_connect == OutpostOnline.Online)
        {
            connect.sprite = onlineSprite;
        }
        else
        {
            connect.sprite = offlineSprite;
            ClearUIData();
        }
    }

    /// <summary>
    /// Only the rotation label is reset here; the caller has already set the offline sprite.
    /// </summary>
    void ClearUIData()
    {
        rotationStatus.text = "--";
    }
}

/*
 * Shows and controls one outpost device, picked by outpostindex. Start fixes the robot id and the
 * display name for the red or blue side. Each Update then reads
 * outpostDevStatus[(int)outpostindex] to set the connection sprite, the rotation, temperature and
 * spin-speed labels, and this device's EnvWidget error entry. The stop button sends '-outpostdev
 * <robotid> 4' and logs the same text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// OutpostDevice.cs
/// 功能：前哨站单个控制面板
/// </summary>
public class OutpostDevice : MonoBehaviour
{
    public OutPostIndex outpostindex;

    public Sprite onlineSprite;
    public Sprite offlineSprite;
    public SpriteRenderer connect;
    public TextMeshPro rotationStatus;
    public TextMeshPro Temperaturelabel;
    public TextMeshPro SpinSpeedRadio;

    public ComplexBtn BtnStop;

    int m_connect;
    DataManager m_data;
    int robotid;

    string envName;

    void Start()
    {
        m_data = DataManager.Instance;
        // Any value other than red, including blue, selects the blue id and name.
        if (outpostindex == OutPostIndex.red)
        {
            robotid = HeroRobotLaunchConfig.S_OUTPOST_RED;
            envName = "红方前哨站";
        }
        else
        {
            robotid = HeroRobotLaunchConfig.S_OUTPOST_BLUE;
            envName = "蓝方前哨站";
        }
        BtnStop.AddListener(OnBtnStop);
    }

    void OnBtnStop()
    {
        GMWidget.SendGMComment(string.Format("-outpostdev {0} 4", robotid));
        Debug.Log(string.Format("-outpostdev {0} 4", robotid));
    }

    void Update()
    {
        // UpdateConnectState must run first, because the rotation and spin-speed updates read the
        // m_connect value it stores this frame. The error update runs whether or not the device is
        // connected.
        UpdateConnectState();
        UpdateRotationState();
        UpdateError();
        UpdateSpinSpeed();

    }
    void UpdateSpinSpeed()
    {
        // While offline the label keeps the "--" placeholder written by ClearUIData.
        if (m_connect != OutpostOnline.Online)
        {
            return;
        }
        // F1 gives one decimal place: a ratio of 0.5 shows as '0.5', and 1 shows as '1.0'.
        SpinSpeedRadio.text = m_data.outpostDevStatus[(int)outpostindex].spin_speed_ratio.ToString("F1");
    }

    void UpdateError()
    {
        string errorstr=string.Empty;

        if (m_data.outpostDevStatus[(int)outpostindex].temperature_warning==1)
        {
            errorstr = "高温警告";
        }

        // Any temperature_warning value other than 1 leaves errorstr empty, so this id's entry is
        // sent an empty message instead.
        if (errorstr != string.Empty)
        {
            // Example: on the red side the message becomes '[红方前哨站:高温警告]'.
            errorstr = string.Format("[{0}:{1}]",envName,errorstr);
            EnvWidget.AddError(GetEnvId(), errorstr);
        }
        else
        {
            EnvWidget.AddError(GetEnvId(), string.Empty);
        }

    }
    void UpdateRotationState()
    {
        if (m_connect != OutpostOnline.Online)
        {
            return;
        }

        // A status_code outside 0 to 3 keeps the previous text. The temperature label is updated
        // in every case, turned into text by concatenating it with an empty string.
        if (m_data.outpostDevStatus[(int)outpostindex].status_code == 0)
        {
            rotationStatus.text = "空闲";
        }
        else if (m_data.outpostDevStatus[(int)outpostindex].status_code == 1)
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
        Temperaturelabel.text = m_data.outpostDevStatus[(int)outpostindex].cur_temperature + string.Empty;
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

    void ClearUIData()
    {
        rotationStatus.text = "--";
        Temperaturelabel.text = "--";
        SpinSpeedRadio.text = "--";
    }

    /// <summary>
    /// Red maps to 23, blue to 24, and any other index to 0.
    /// </summary>
    byte GetEnvId()
    {
        if (outpostindex == OutPostIndex.red)
        {
            return 23;
        }
        if (outpostindex == OutPostIndex.blue)
        {
            return 24;
        }
       
        return 0;
    }

}

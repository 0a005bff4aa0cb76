/*
 * Draws a three-bar signal indicator for one robot. Start caches DataManager and SpritesManager.
 * Each Update reads that robot's rssi, and only when it differs from the last value clamps it to
 * 0–70, turns it into a ratio and passes a bar count to SetSignal, which sets each bar to a white
 * or black sprite.
 */
using UnityEngine;

public class SignalWidget : MonoBehaviour {



    DataManager m_data;
    SpritesManager m_spriteMgr;


    public SpriteRenderer SpriteSignal1;
    public SpriteRenderer SpriteSignal2;
    public SpriteRenderer SpriteSignal3;


    /// <summary>
    /// ID 0 turns the indicator off; any other ID is used directly as an index into
    /// DataManager.robots.
    /// </summary>
    int m_robotId = 1;
    public int RobotID
    {
        get { return m_robotId; }
        set
        {
            m_robotId = value;
        }
    }

    /// <summary>
    /// Starts at 1, so the bars keep their authored sprites until the robot first reports an rssi
    /// other than 1.
    /// </summary>
    byte m_curRssi = 1;
    // Use this for initialization
    void Start () {
        m_data = DataManager.Instance;
        m_spriteMgr = SpritesManager.Instance;
	}
	
	// Update is called once per frame
	void Update () {
        UpdateRobotSignal();
	}


    void UpdateRobotSignal()
    {
        if (m_robotId == 0) return;

        if (m_curRssi != m_data.robots[m_robotId].rssi)
        {
            m_curRssi = m_data.robots[m_robotId].rssi;

            if(m_curRssi < 0)   m_curRssi = 0;
            else if (m_curRssi > 70)    m_curRssi = 70;

            // E.g. rssi 23 gives 0.33 and one bar, 30 gives 0.43 and two bars, 50 gives 0.71 and
            // three bars, and 0 gives none.
            float fRate = m_curRssi * 1.0f / 70;

            if ( fRate <= 0 )
            {
                SetSignal(0);
            }
            else if(fRate <= 0.33)
            {
                SetSignal(1);
            }
            else if(fRate <= 0.66)
            {
                SetSignal(2);
            }
            else
            {
                SetSignal(3);
            }
        }
    }

    void SetSignal(int n)
    {
        // n is the number of white bars counted from the first; values outside 0–3 leave the
        // sprites as they are.
        switch (n)
        {
            case 0:
                SpriteSignal1.sprite = m_spriteMgr.GetSprite("robot_wifi_black1");
                SpriteSignal2.sprite = m_spriteMgr.GetSprite("robot_wifi_black2");
                SpriteSignal3.sprite = m_spriteMgr.GetSprite("robot_wifi_black3");
                break;
            case 1:
                SpriteSignal1.sprite = m_spriteMgr.GetSprite("robot_wifi_white1");
                SpriteSignal2.sprite = m_spriteMgr.GetSprite("robot_wifi_black2");
                SpriteSignal3.sprite = m_spriteMgr.GetSprite("robot_wifi_black3");
                break;
            case 2:
                SpriteSignal1.sprite = m_spriteMgr.GetSprite("robot_wifi_white1");
                SpriteSignal2.sprite = m_spriteMgr.GetSprite("robot_wifi_white2");
                SpriteSignal3.sprite = m_spriteMgr.GetSprite("robot_wifi_black3");
                break;
            case 3:
                SpriteSignal1.sprite = m_spriteMgr.GetSprite("robot_wifi_white1");
                SpriteSignal2.sprite = m_spriteMgr.GetSprite("robot_wifi_white2");
                SpriteSignal3.sprite = m_spriteMgr.GetSprite("robot_wifi_white3");
                break;
        }
    }
}

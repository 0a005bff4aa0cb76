/*
 * Gives the referee kill buttons for robots 8 and 9 of each team and tints each button by robot
 * state. Update recolours the four sprites each frame from DataManager.robots, indexed directly by
 * robot ID with blue IDs 100 above red. Each button calls KillRobot, which checks CheckException
 * first and then asks for confirmation of a "-kill <id>" command.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SentOffRobot : MonoBehaviour {

    DataManager m_data;
    
    //哨兵机器人R1哨兵
    public ComplexBtn SentOfR8;
    public ComplexBtn SentOfB8;
    public SpriteRenderer SentOfR8Sprite;
    public SpriteRenderer SentOfB8Sprite;

    public ComplexBtn SentOfR9;
    public ComplexBtn SentOfB9;
    public SpriteRenderer SentOfR9Sprite;
    public SpriteRenderer SentOfB9Sprite;

    //蓝队按钮颜色
    Color blue_color;

    // Use this for initialization
    void Start () {

        m_data = DataManager.Instance;

        SentOfR8.AddListener(OnSentOfR8);
        SentOfB8.AddListener(OnSentOfB8);
        SentOfR9.AddListener(OnSentOfR9);
        SentOfB9.AddListener(OnSentOfB9);
        blue_color = new Color(0.22f, 0.664f, 0.86f);
    }
	
	// Update is called once per frame
	void Update () {

        //R1 设置哨兵
        #region -kill击杀
        //20.5.27-修改为红色，血量为0变灰色
        if (m_data.robots[8].curhp == 0)
            SentOfR8Sprite.color = Color.gray;
        else
            SentOfR8Sprite.color = Color.red;
        //BLUE
        if (m_data.robots[108].curhp == 0)
            SentOfB8Sprite.color = Color.gray;
        else
            SentOfB8Sprite.color = blue_color;
        //R2 设置哨兵
        if (m_data.progress == GameProgress.NotStart || !m_data.robots[9].robotStatus.connState ||
            m_data.robots[9].robotStatus.deathSubState == DeathSubState.HaveDrone)
            SentOfR9Sprite.color = Color.gray;
        else
            SentOfR9Sprite.color = Color.red;
        //BLUE
        if (m_data.progress == GameProgress.NotStart || !m_data.robots[109].robotStatus.connState ||
            m_data.robots[109].robotStatus.deathSubState == DeathSubState.HaveDrone)
            SentOfB9Sprite.color = Color.gray;
        else
            SentOfB9Sprite.color = blue_color;
        #endregion
    }
    void KillRobot(int robotid)
    {
        if (CheckException(robotid)) return;

        // ConfirmOrder gets the prompt and command templates plus the ID, e.g. 108 for the blue
        // robot 8 button.
        UIWidgetFactory.ConfirmOrder("Confirm {0} Robot Defeat", "-kill {0}", robotid);
    }
    void OnSentOfB8()
    {
        KillRobot(108);
    }
    void OnSentOfR8()
    {
        KillRobot(8);
    }

    void OnSentOfB9()
    {
        KillRobot(109);
    }
    void OnSentOfR9()
    {
        KillRobot(9);
    }

    bool CheckException(int robotid)
    {
        // A match that has not started is reported as no server connection; either failure shows a
        // message box and blocks the kill.
        if (m_data.progress == GameProgress.NotStart)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return true;
        }
        else if (!m_data.robots[robotid].robotStatus.connState)
        {
            UIWidgetFactory.ShowMessageBox("该机器人未连接服务器");
            return true;
        }
        return false;
    }
}

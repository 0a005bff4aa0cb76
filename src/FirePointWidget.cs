/*
 * Shows the state of one fire point, picked by firePointID, from DataManager.firePointStatus.
 * Sprites are loaded once in Start from SpritesManager, and each frame the online flag and current
 * robot id are compared with cached copies so sprites and the label change only when a value
 * changes. The button opens a sub-panel and passes it firePointID; SubPannelFirePointWidget closes
 * that panel again from its return button.
 */
using TMPro;
using UnityEngine;

class FirePointWidget : MonoBehaviour
{
    public SpriteRenderer firePointObj;
    public SpriteRenderer firePointFrameObj;
    public SpriteRenderer firePointdeviceBack;
    public SpriteBtn btnControl;

    public TextMeshPro curRobot;

    Sprite firePoint_frame_gray;
    Sprite firePoint_frame_red;
    Sprite firePoint_frame_blue;

    Sprite firePoint_frame_green;

    Sprite firePoint_main_gray;
    Sprite firePoint_main_green;
    Sprite firePoint_main_red;
    Sprite firePoint_main_blue;
    Sprite firePoint_main_black;

    Sprite firePoint_bg_green_normal;
    Sprite firePoint_bg_green_click;

    Sprite firePoint_bg_red_normal;
    Sprite firePoint_bg_red_click;

    Sprite firePoint_bg_blue_normal;
    Sprite firePoint_bg_blue_click;

    Sprite firePoint_bg_gray;

    public int firePointID;

    /// <summary>
    /// Cached copies start at 0, so a status of 0 from the first frame never triggers a refresh and
    /// the sprites set in Start remain.
    /// </summary>
    public int online;

    public int currentRobotID;

    SpritesManager m_spMgr;

    private DataManager m_data;
    // Use this for initialization
    void Start()
    {
        m_data = DataManager.Instance;
        m_spMgr = SpritesManager.Instance;
        // Sprites must be loaded before the gray defaults below are applied.
        LoadFirePointSprites();
        btnControl.AddListener(OnClicKBtnControl);
        firePointdeviceBack.sprite = firePoint_bg_gray;
        firePointObj.sprite = firePoint_main_gray;
    }
    void LoadFirePointSprites()
    {
        firePoint_main_gray = m_spMgr.GetSprite("env_firepoint_gray"); 
        firePoint_main_black = m_spMgr.GetSprite("env_firepoint_black"); 
        firePoint_main_blue = m_spMgr.GetSprite("env_firepoint_blue"); 
        firePoint_main_red = m_spMgr.GetSprite("env_firepoint_red"); 
        firePoint_main_green = m_spMgr.GetSprite("env_firepoint_green"); 

        firePoint_frame_gray = m_spMgr.GetSprite("env_bg_gray"); 
        firePoint_frame_green = m_spMgr.GetSprite("env_bg_green"); 
        firePoint_frame_blue = m_spMgr.GetSprite("env_bg_blue"); 
        firePoint_frame_red = m_spMgr.GetSprite("env_bg_red"); 
         
        firePoint_bg_green_normal = m_spMgr.GetSprite("env_green_normal"); 
        firePoint_bg_green_click = m_spMgr.GetSprite("env_green_click"); 
        firePoint_bg_blue_normal = m_spMgr.GetSprite("env_blue_normal"); 
        firePoint_bg_blue_click = m_spMgr.GetSprite("env_blue_click"); 
        firePoint_bg_red_normal = m_spMgr.GetSprite("env_red_normal"); 
        firePoint_bg_red_click = m_spMgr.GetSprite("env_red_click"); 
        firePoint_bg_gray = m_spMgr.GetSprite("env_gray");
    }
    private void OnClicKBtnControl()
    {
        GameObject panel = PannelManager.CreatePannel("Prefabs/PannelWidget/SubPannelFirePoint", true);
        // The id is set right after creation, so the sub-panel knows which fire point it belongs
        // to.
        panel.GetComponent<SubPannelFirePointWidget>().firePointID = firePointID;
    }
    // Update is called once per frame
    void Update()
    {

        UpdateOnline();
        UpdateRobotID();
    }
    private void UpdateOnline()
    {
        if (online != m_data.firePointStatus[firePointID].online)
        {
            online = m_data.firePointStatus[firePointID].online;
            CheckFirePointOnline();
        }
    }

    private void UpdateRobotID()
    {
        if (currentRobotID != m_data.firePointStatus[firePointID].curRobot)
        {
            currentRobotID = m_data.firePointStatus[firePointID].curRobot;
            // Red ids 1 to 11 show as R<id>; blue ids 101 to 199 show as B<id-100>, e.g. 103 shows
            // "B3". Anything else, including 0, clears the label.
            if (currentRobotID >= 1 && currentRobotID < 12)
            {
                // Red robots show the red marker and the red normal background.
                curRobot.text = "R"+ currentRobotID;
                firePointObj.sprite = firePoint_main_red;
                firePointdeviceBack.sprite = firePoint_bg_red_normal;
            }
            else if (currentRobotID >= 101 && currentRobotID < 200)
            {
                curRobot.text = "B" + (currentRobotID-100);
                firePointObj.sprite = firePoint_main_blue;
                firePointdeviceBack.sprite = firePoint_bg_blue_normal;
            }
            else
            {
                curRobot.text = string.Empty;
                firePointObj.sprite = firePoint_main_gray;
                firePointdeviceBack.sprite = firePoint_bg_gray;
            }
        }
    }
    void CheckFirePointOnline()
    {
        if (online == (int)Online.Offline)
        {
            firePointFrameObj.sprite = firePoint_frame_gray;
        }
        else if (online == (int)Online.Online)
        {
            // Only fire points 1 and 2 get the green frame when online; other ids keep their
            // current frame.
            if (firePointID == 1)
            {
                firePointFrameObj.sprite = firePoint_frame_green;
            }
            else if (firePointID == 2)
            {
                firePointFrameObj.sprite = firePoint_frame_green;
            }
        }
    }


}

/// <summary>
/// Sub-panel opened by FirePointWidget; it holds the firePointID set on creation and closes itself
/// from its return button.
/// </summary>
class SubPannelFirePointWidget : MonoBehaviour
{
    public SpriteBtn BtnReturn;
    public int firePointID;
    private void Start()
    {
        BtnReturn.AddListener(OnBtnReturn);
    }
    private void OnBtnReturn()
    {
        // Closes the panel through PannelManager without passing this panel.
        PannelManager.DestroyPannel();
    }
    private void Update()
    {
    }
}

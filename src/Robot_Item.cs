/*
 * Drives one robot's row in an operator panel: every frame it reads that robot's entry in
 * DataManager.robots and refreshes labels, sprites, the HP bar and button state. Most Update
 * helpers keep the last value they showed and rewrite the UI only when the shared data differs.
 * SetRobotID has to be called before the row is useful, since every lookup uses m_robotID. Row
 * buttons start disabled, are enabled when the robot comes online, and send console commands
 * through UIWidgetFactory.ConfirmOrder or GMWidget.SendGMComment. A revival notice for this robot
 * makes the survival label pulse.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Robot_Item : MonoBehaviour
{
    public TextMeshPro robot_id;
    public TextMeshPro robot_name;
    public TextMeshPro robot_level;
    public TextMeshPro robot_exp;
    /// <summary>
    /// 客户端连接
    /// </summary>
    public SpriteRenderer client_connection;
    public SpriteRenderer warning_image;
    public TextMeshPro warning_credit;

    /// <summary>
    /// 机器人连接状态
    /// </summary>
    public TextMeshPro robot_connection_state;
    public TextMeshPro robot_survival_state;
    public TextMeshPro robot_muderer;
    public TextMeshPro robot_rssi;
    public TextMeshPro client_speed;

    public ComplexBtn btn_reset;
    public ComplexBtn btn_revive;
    public ComplexBtn btn_kill;
    public ComplexBtn btn_kickClient;

    /// <summary>
    /// 打开新的子面板
    /// </summary>
    public ComplexBtn btn_header;
    public ComplexBtn btn_item;
    public TextMeshPro robot_hp;
    public SpriteRenderer robot_hp_slider;
    public SpriteRenderer background;
    public BuffManager buffWidget;
    public GameObject prefPowerSubPanel;
    /// <summary>
    /// Index into DataManager.robots; ids below 12 are shown as red (R plus id) and the rest as
    /// blue (B plus id minus 100).
    /// </summary>
    [HideInInspector]
    public int m_robotID;
    int m_robotLevel;
    int m_robotType;
    float m_robotFixExp;
    byte m_robotRssi;
    bool m_robotConnectionState = false;
    bool m_robotSurvivalState = false;
    bool m_join = false;
    int m_warningCredit = 0;
    int m_client_connection_state = -1;

    float m_offline_time = 0;
    bool m_offline_state = false;

    DataManager m_data;
    MainUI m_mainUI;

    Color gray;

    /// <summary>
    /// The -1 starting values force the first comparison in each Update helper to count as a
    /// change.
    /// </summary>
    int m_robotHP = -1;
    float m_robotExp = -1;
    int m_robotDeathState = -1;

    /// <summary>
    /// Last max HP drawn, compared together with m_robotHP so that a change in either one redraws
    /// the bar.
    /// </summary>
    int m_roboiFixHP = -1;
    public GameObject robotHPCommponent;

    int m_murderid = -1;

    public GameObject airplaneCommponent;
    public TextMeshPro airplaneLabel;
    public ComplexBtn airplaneBtn;

    public SpriteRenderer smallShooter;
    public SpriteRenderer robotbg;

    public TextMeshPro assisntcount;
    public TextMeshPro is_assitanting;
    public TextMeshPro CheckInStatus;
    public TextMeshPro CheckPatrolArea;
    public TextMeshPro RFIDDect;
    /// <summary>
    /// Counts seconds while the robot is online; it stops growing at 255, and from 2 seconds on the
    /// RFID label is cleared.
    /// </summary>
    private float rfid_leave_timer = 0;
    private float vtm_spped_rate_timer = 0;

    public Color color_red;
    public Color color_blue;
    public Color color_airplane;

    public TextMeshPro P_Chassis;
    public TextMeshPro P_Shooter1;
    public TextMeshPro P_Shooter2;

    void Start()
    {
        m_data = DataManager.Instance;
        m_mainUI = MainUI.Instance;

        gray = new Color(0.66f, 0.66f, 0.66f, 1f);

        // Level and exp start hidden; UpdateRobotType shows them only for hero and infantry types.
        robot_muderer.enabled = true;
        robot_level.enabled = false;
        robot_exp.enabled = false;
        warning_image.enabled = false;

        // Listeners are attached once and every button is then disabled, so nothing can be pressed
        // until UpdateRobotConnectionState sees the robot come online.
        InitButtonsCallBack();
        DisableButtonsCallBack();

        this.background.color = Color.gray;
        // Removed again in OnDestroy.
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.RobotResurgenceNotify, OnRobotResurgenceNotify);
    }

    /// <summary>
    /// Every Update method indexes m_data.robots[m_robotID], so the row stays as it is while that
    /// entry has no data.
    /// </summary>
    private void Update()
    {
        if (m_data.robots[m_robotID] == null)
        {
            return;
        }
        UpdateRobotType();
        UpdateRobotHP();
        UpdateRobotExp();
        UpdateRobotLevel();
        // Runs before UpdateSmallShooterStatus, which reads the m_robotConnectionState cached here
        // in the same frame.
        UpdateRobotConnectionState();
        UpdateRobotSurvivalState();
        UpdateBMuderer();

        // Must run before UpdateClientSpeed, which decides its display from the
        // m_client_connection_state this call stores.
        UpdateClientConnectionState();
        UpdateRobotRssi();

        UpdateOfflineTime();
        UpdateWarningCredit();
        UpdateClientSpeed();

        UpdateSmallShooterStatus();

        UpdatePerformance();

        UpdateAirplane();
        UpdateGuard();

        UpdataCheckInStats();
    }

    private void UpdataCheckInStats()
    {
        // Outposts and bases never show a check-in result.
        if (m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.S_OUTPOST
            || m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.BASIC)
        {
            CheckInStatus.text = string.Empty;
            return;
        }
        // While the robot is offline only a FAILED label is cleared; an empty label is left as it
        // is.
        if (!m_data.robots[m_robotID].robotStatus.connState)
        {
            if (CheckInStatus.text == "FAILED")
            {//机器人掉线时的清理
                CheckInStatus.text = string.Empty;
            }
            return;
        }

        // Whole seconds counted from the start of the Unix epoch, taken from the local clock.
        TimeSpan ts = DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        int timeStamp = (int)ts.TotalSeconds;

        // More than 10800 seconds since the stored check-in stamp shows FAILED; for example a
        // stamp of 1000 and a current count of 11801 gives 10801, so FAILED is shown.
        if(timeStamp - m_data.robots[m_robotID].CheckInTimeStamp > 10800)
        {
            CheckInStatus.text = "FAILED";
        }
        else
        {
            CheckInStatus.text = string.Empty;
        }
    }

    private void UpdataRFID()
    {
        if (m_data.robots[m_robotID].type != (int)HeroRobotLaunchConfig.RobotType.INFANTRY && m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.HERO
            && m_data.robots[m_robotID].type != (int)HeroRobotLaunchConfig.RobotType.ENGINEER && m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.STANDARD)
        {
            RFIDDect.text = string.Empty;
            RFIDDect.color = Color.white;
            return ;
        }

        //机器人断线
        if (!m_robotConnectionState)
        {
            RFIDDect.text = string.Empty;
            RFIDDect.color = Color.white;
        }
        //机器人在线
        else
        {
            // The timer stops growing at 255 so it stays bounded while the robot remains online.
            if (rfid_leave_timer < 255)
            {
                rfid_leave_timer += Time.deltaTime;
            }

            //没有rfid
            if (rfid_leave_timer >= 2)
            {
                RFIDDect.text = string.Empty;
                RFIDDect.color = Color.white;
            }
        }
    }

    public void SetRobotID(int id)
    {
        m_robotID = id;
        this.buffWidget.RobotID = m_robotID;
        // Example: id 3 shows R3 with a red bar, id 103 shows B3 with a blue bar.
        if (id < 12)
        {
            robot_id.text = "R" + id;
            robot_hp_slider.color = color_red;
        }
        else
        {
            robot_id.text = "B" + (id - 100);
            robot_hp_slider.color = color_blue;
        }

        
        // The background sprite is assigned only when the background object is being switched on,
        // so a background that is already active keeps the sprite it has.
        if (id == HeroRobotLaunchConfig.AIRPLANE_RED || id == HeroRobotLaunchConfig.AIRPLANE_BLUE)
        {//空中无人机
            if (!this.robotbg.gameObject.activeSelf)
            {
                this.robotbg.gameObject.SetActive(true);
                this.robotbg.sprite = SpritesManager.GetSprite_Static("robot_airplane");
            }
            airplaneCommponent.SetActive(true);//打开无人机支援使能面板
            this.robot_hp.gameObject.SetActive(false);//关掉血条
        }
        else
        {
            if (id == HeroRobotLaunchConfig.S_GUARD_RED || id == HeroRobotLaunchConfig.S_GUARD_BLUE)
            {//机器人哨兵UI
                if (!this.robotbg.gameObject.activeSelf)
                {
                    this.robotbg.gameObject.SetActive(true);
                    this.robotbg.sprite = SpritesManager.GetSprite_Static("robot_guard");
                }
            }
            else if (id == HeroRobotLaunchConfig.S_OUTPOST_RED || id == HeroRobotLaunchConfig.S_OUTPOST_BLUE)
            {//机器人前哨站
                if (!this.robotbg.gameObject.activeSelf)
                {
                    this.robotbg.gameObject.SetActive(true);
                    this.robotbg.sprite = SpritesManager.GetSprite_Static("robot_outpost");
                }
            }
            else//if部分机器人需要禁用
            {
                if (this.robotbg.gameObject.activeSelf)
                    this.robotbg.gameObject.SetActive(false);
            }

            //非空中无人机禁用无人机UI
            this.assisntcount.text = string.Empty;
            this.is_assitanting.text = string.Empty;
        }
    }

    void UpdateRobotType()
    {
        // m_robotType starts at 0, so the switch first runs when the type differs from 0, and
        // after that only when the type changes.
        if (m_robotType == m_data.robots[m_robotID].type)
        {
            return;
        }
        m_robotType = m_data.robots[m_robotID].type;
        // Only hero and infantry show exp and level; base, S_FIRE, S_GUARD and S_OUTPOST also hide
        // the client connection icon. Types not listed here leave the row unchanged.
        switch (m_robotType)
        {
            case (int)HeroRobotLaunchConfig.RobotType.HERO:
                robot_name.text = "英雄";
                robot_exp.enabled = true;
                robot_level.enabled = true;
                client_connection.gameObject.SetActive(true);
                break;
            case (int)HeroRobotLaunchConfig.RobotType.ENGINEER:
                robot_name.text = "工程";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(true);
                break;
            case (int)HeroRobotLaunchConfig.RobotType.STANDARD:
                robot_name.text = "哨兵";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(true);
                break;
            case (int)HeroRobotLaunchConfig.RobotType.AIRPLANE:
                robot_name.text = "无人机";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(true);
                break;
            case (int)HeroRobotLaunchConfig.RobotType.BASIC:
                robot_name.text = "基地";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
            case (int)HeroRobotLaunchConfig.RobotType.INFANTRY:
                robot_name.text = "步兵";
                robot_exp.enabled = true;
                robot_level.enabled = true;
                client_connection.gameObject.SetActive(true);
                break;
            case (int)HeroRobotLaunchConfig.RobotType.S_FIRE:
                robot_name.text = "发射井";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
            case (int)HeroRobotLaunchConfig.RobotType.S_GUARD:
                robot_name.text = "雷达";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
            case (int)HeroRobotLaunchConfig.RobotType.S_OUTPOST:
                robot_name.text = "  前哨站";
                robot_exp.enabled = false;
                robot_level.enabled = false;
                client_connection.gameObject.SetActive(false);
                break;
        }
    }

    void UpdateRobotHP()
    {
        // Redraws only when current HP or max HP has changed since the last frame.
        if (m_robotHP == m_data.robots[m_robotID].curhp && m_roboiFixHP == m_data.robots[m_robotID].fixHp)
        {
            return;
        }

        m_robotHP = m_data.robots[m_robotID].curhp;

        m_roboiFixHP = m_data.robots[m_robotID].fixHp;

        Vector3 scale = robot_hp_slider.transform.localScale;

        // The bar is drawn empty when HP is 0, when max HP is 0 (which also avoids dividing by
        // zero) or when HP is above max HP.
        if (m_robotHP == 0 || m_data.robots[m_robotID].fixHp == 0 || m_robotHP > m_data.robots[m_robotID].fixHp)
        {//当前血量是0，就不刷数据了，判定导致的血量结算也保持，当前血量修正生命值显示超过比例，仍为0
            scale.x = (0f / 150f);
        }
        else
        {
            // Example: 300 of 600 gives 0.5, which the next step turns into a scale of 1.5.
            scale.x = (float)m_robotHP / m_data.robots[m_robotID].fixHp;
        }

        // A full bar has x scale 3, so the ratio from 0 to 1 is multiplied by 3.
        scale.x = scale.x * 3;//scale最大为3
        robot_hp_slider.transform.localScale = scale;

        // The numeric label is written even when the bar is drawn empty, so it can read, for
        // example, 700/600.
        robot_hp.text = m_robotHP + "/" + m_data.robots[m_robotID].fixHp;
    }




    void UpdateRobotLevel()
    {
        if (m_robotLevel == m_data.robots[m_robotID].level)
        {
            return;
        }
        m_robotLevel = m_data.robots[m_robotID].level;

        robot_level.text = "Lv:" + m_robotLevel;
    }

    void UpdateRobotExp()
    {
        if (m_robotExp == m_data.robots[m_robotID].curExp && m_robotFixExp == m_data.robots[m_robotID].fixExpUpgradeNeed)
        {
            return;
        }

        m_robotExp = m_data.robots[m_robotID].curExp;

        m_robotFixExp = m_data.robots[m_robotID].fixExpUpgradeNeed;

        // Rounds half away from zero to one decimal, e.g. 12.25 becomes 12.3; a required value
        // above 10000 is shown as a dash, giving 12.3/-.
        m_robotExp = (float)Math.Round(m_robotExp, 1, MidpointRounding.AwayFromZero);//exp保留一位小数
        robot_exp.text = m_robotExp.ToString("F1") + "/" + (m_robotFixExp > 10000 ? "-" : m_robotFixExp.ToString());

    }

    void UpdateBMuderer()
    {
        // The row is redrawn only when the killer id changes; for example 103 gives Killer:B3 and
        // 5 gives Killer:R5.
        if (m_murderid == m_data.robots[m_robotID].murderId)
            return;
        m_murderid = m_data.robots[m_robotID].murderId;
        // A murderId of 0 or less is shown as unknown; below 12 is red (R id), otherwise blue (B
        // id - 100).
        if(m_murderid <= 0)
        {
            robot_muderer.text = "K: UNK";
        }
        else if(m_murderid < 12)
        {
            robot_muderer.text = "Killer:R" + m_murderid;
        }
        else
        {
            robot_muderer.text = "Killer:B" + (m_murderid - 100);
        }
    }

    void UpdateRobotConnectionState()
    {
        // This first part runs every frame. Offline with the robot joined during RUN leaves the
        // buttons and background untouched; any other offline case disables all buttons and greys
        // the background again. Online always paints the background black.
        if (!m_data.robots[m_robotID].robotStatus.connState)
        {
            if (m_data.robots[m_robotID].robotStatus.joinState && m_data.progress == (int)HeroRobotLaunchConfig.GameProgress.RUN)
            {
                //游戏阶段关闭掉线裁判
            }
            else
            {
                DisableButtonsCallBack();
                this.background.color = Color.gray;
            }

        }
        else
        {
            if (m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.AIRPLANE)
            {
                this.background.color = Color.black;
            }
            else
            {
                this.background.color = Color.black;
            }
        }

        // The rest runs only when the connection changes. Coming online is the one place buttons
        // are re-enabled.
        if (m_robotConnectionState == m_data.robots[m_robotID].robotStatus.connState)
        {
            return;
        }
        m_robotConnectionState = m_data.robots[m_robotID].robotStatus.connState;
        if (m_robotConnectionState)
        {
            robot_connection_state.text = "Online";
            robot_connection_state.color = Color.white;
            EnableButtonsCallBack();
        }
        else
        {
            if (m_data.progress == (int)HeroRobotLaunchConfig.GameProgress.RUN)
            {
                robot_connection_state.text = "Offline";
                // The game pass time at the moment of disconnection is stored only when it happens
                // during RUN.
                m_offline_time = m_data.passTime;
            }
            else
            {
                robot_connection_state.text = "Offline";
                this.background.color = Color.gray;
            }
            robot_connection_state.color = color_red;

            // Each drop from online to offline clears this robot's buff slots in the shared
            // DataManager entry, not just in this row.
            m_data.robots[m_robotID].buffSlots.Clear();
        }
        
    }



    void UpdateClientConnectionState()
    {
        if (m_client_connection_state == m_data.robots[m_robotID].clientStatusData)
        {
            return;
        }


        m_client_connection_state = m_data.robots[m_robotID].clientStatusData;
        // Only status 1 shows the success sprite; any other value, including the first value seen
        // after the -1 start, shows the error sprite.
        if (m_client_connection_state == 1)
        {
            client_connection.sprite = SpritesManager.GetSprite_Static("robot_suc");
        }
        else
        {
            client_connection.sprite = SpritesManager.GetSprite_Static("robot_error");
        }
    }

    //机器人存活状态
    void UpdateRobotSurvivalState()
    {
        // Not cached: runs on every frame and rewrites the survival label each time.
        m_robotSurvivalState = m_data.robots[m_robotID].robotStatus.survivalState;


        m_robotDeathState = m_data.robots[m_robotID].robotStatus.deathSubState;

        m_join = m_data.robots[m_robotID].robotStatus.joinState;

        if (m_robotSurvivalState)
        {
            robot_muderer.enabled = false;
            robot_survival_state.color = Color.white;
            robot_survival_state.text = "Alive";
        }
        else
        {
            robot_muderer.enabled = true;

            // While dead, having buff 10006 shows green progress computed as (1 minus left time
            // divided by max time) times 100; a max time of 0 leaves the previous text in place.
            BuffData buff = Utility.GetBuffByRobotID(m_robotID, 10006);

            if (buff != null)
            {
                robot_survival_state.color = Color.green;
                if (buff.buff_max_time != 0)
                {
                    int pre = (int)((1 - (buff.buff_left_time / buff.buff_max_time)) * 100);
                    robot_survival_state.text = pre + "%";
                }
            }
            else if (m_data.robots[m_robotID].robotStatus.isCanReliveByClient)
            {
                robot_survival_state.color = Color.white;
                robot_survival_state.text = "WaitReborn";
            }
            else
            {
                robot_survival_state.color = Color.white;
                robot_survival_state.text = "Death";
            }
        }
    }

    void UpdateRobotRssi()
    {
        // Because the cache starts at 0, an RSSI of 0 is not written until some other value has
        // been seen.
        if (m_robotRssi != m_data.robots[m_robotID].rssi)
        {
            m_robotRssi = m_data.robots[m_robotID].rssi;

            robot_rssi.text = string.Empty + m_robotRssi;
        }
    }

    void UpdateOfflineTime()
    {
    }

    private void UpdateWarningCredit()
    {
        if (m_warningCredit == m_data.robots[m_robotID].warningCredit)
        {
            return;
        }

        m_warningCredit = m_data.robots[m_robotID].warningCredit;
        // 0 or less hides the icon, 1 to 3 shows the yellow icon at scale 0.2, more than 3 shows
        // the red icon at scale 0.07; for example 2 gives yellow. The count text below is written
        // in every case.
        if (m_warningCredit <= 0)
        {
            warning_image.enabled = false;
        }
        else if (m_warningCredit <= 3)
        {
            //预警黄色
            Sprite spr = SpritesManager.GetSprite_Static("robot_warning_yellow");
            warning_image.sprite = spr;
            warning_image.enabled = true;
            warning_image.transform.localScale = new Vector3(0.2f, 0.2f);

        }
        else
        {
            //预警红色
            Sprite spr = SpritesManager.GetSprite_Static("robot_warning_red");
            warning_image.sprite = spr;
            warning_image.enabled = true;
            warning_image.transform.localScale = new Vector3(0.07f, 0.07f);
        }
        warning_credit.text = m_warningCredit + "";
    }

    private void UpdateClientSpeed()
    {
        // Uses the client status stored by UpdateClientConnectionState earlier in the same frame.
        if (m_client_connection_state == 1)
        {
            int currentV = m_data.robots[m_robotID].vtmData.current_speed_rate;

            // A rate of 0 stays white; any non-zero rate below 15000 is shown in red, for example
            // 12000.
            if (currentV < 15000 && currentV != 0)
            {
                client_speed.color = Color.red;
            }
            else
            {
                client_speed.color = Color.white;
            }
            client_speed.text = "v:" + currentV;

            // Base rows always end with an empty speed label, whatever the client status.
            if (m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.BASIC)
            {
                client_speed.text = string.Empty;
            }
        }
        else
        {
            client_speed.text = "v:0";
            if (m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.BASIC)
            {
                client_speed.text = string.Empty;
            }
        }
    }


    private void UpdateSmallShooterStatus()
    {
        RobotData rdata = m_data.robots[m_robotID];
        // Offline robots and types not handled below show the none sprite; the sprite is
        // reassigned on every frame.
        if (m_robotConnectionState)
        {
            if (m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.INFANTRY)
            {//自带裁判系统小弹丸状态显示
                
                if (rdata.ishasExShooter == 1)
                {
                    this.smallShooter.sprite = SpritesManager.GetSprite_Static("greenshooter");
                }
                else
                {
                    // Infantry needs both detect flags for the red icon; hero, engineer and
                    // airplane check only detect flag 1.
                    if (m_data.robots[m_robotID].smallshooterDetect0 && m_data.robots[m_robotID].smallshooterDetect1 && rdata.ishasExShooter == 0)
                    {
                        this.smallShooter.sprite = SpritesManager.GetSprite_Static("redshooter");
                    }
                    else
                    {
                        this.smallShooter.sprite = SpritesManager.GetSprite_Static("none");
                    }
                }
            }
            else if (m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.HERO || m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.ENGINEER)
            {//直接取第二个机枪的光电检测（1号机枪）
                if (rdata.ishasExShooter == 1)
                {
                    this.smallShooter.sprite = SpritesManager.GetSprite_Static("greenshooter");
                }
                else
                {
                    if (m_data.robots[m_robotID].smallshooterDetect1 && rdata.ishasExShooter == 0)
                    {
                        this.smallShooter.sprite = SpritesManager.GetSprite_Static("redshooter");
                    }
                    else
                    {
                        this.smallShooter.sprite = SpritesManager.GetSprite_Static("none");
                    }
                }
            }
            else if (m_data.robots[m_robotID].type == (int)HeroRobotLaunchConfig.RobotType.AIRPLANE)
            {
                if (rdata.ishasExShooter == 1)
                {
                    this.smallShooter.sprite = SpritesManager.GetSprite_Static("greenshooter");
                }
                else
                {
                    if (m_data.robots[m_robotID].smallshooterDetect1 && rdata.ishasExShooter == 0)
                    {
                        this.smallShooter.sprite = SpritesManager.GetSprite_Static("redshooter");
                    }
                    else
                    {
                        this.smallShooter.sprite = SpritesManager.GetSprite_Static("none");
                    }
                }
            }
            else
            {
                this.smallShooter.sprite = SpritesManager.GetSprite_Static("none");
            }
        }
        else
        {
            this.smallShooter.sprite = SpritesManager.GetSprite_Static("none");
        }
    }

    void UpdatePerformance()
    {
        // Only infantry and hero show performance labels; other types blank all three.
        if (m_data.robots[m_robotID].type != (int)HeroRobotLaunchConfig.RobotType.INFANTRY
            &&m_data.robots[m_robotID].type != (int)HeroRobotLaunchConfig.RobotType.HERO)
        {
            P_Chassis.text = string.Empty;
            P_Shooter1.text = string.Empty;
            P_Shooter2.text = string.Empty;
            return;//其他机器人不参与性能体系计算显示，直接退出
        }
        if (m_data.robots[m_robotID].performance.data != null)
        {
            // Needs at least three entries in performance.data; each name is decoded from Base64
            // with GB2312 before display.
            P_Chassis.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[m_robotID].performance.data[0].性能类型);
            P_Shooter1.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[m_robotID].performance.data[1].性能类型);
            P_Shooter2.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[m_robotID].performance.data[2].性能类型);

            // Two specific chassis names are shown in yellow, and every other name in white.
            if (P_Chassis.text == "自动底盘" || P_Chassis.text == "平衡底盘")
            {
                this.P_Chassis.color = Color.yellow;
            }
            else
            {
                this.P_Chassis.color = Color.white;
            }
        }
    }

    void UpdateAirplane()
    {
        if (m_robotID == HeroRobotLaunchConfig.AIRPLANE_RED)
        {
            if (!this.robotbg.gameObject.activeSelf)
            {
                this.robotbg.gameObject.SetActive(true);
            }
            airplaneLabel.text = string.Empty;
            if (m_data.redAirplaneStatus.isFire == 1)
            {
                is_assitanting.text = "支援中";
            }
            else
            {
                is_assitanting.text = string.Empty;
            }
            // The count shown is 3 minus countleft; for example countleft 1 shows 2.
            int count = 3 - m_data.redAirplaneStatus.countleft;
            assisntcount.text = "支援次数:" + count;
        }


        if (m_robotID == HeroRobotLaunchConfig.AIRPLANE_BLUE)
        {

            if (!this.robotbg.gameObject.activeSelf)
            {
                this.robotbg.gameObject.SetActive(true);
            }
            airplaneLabel.text = string.Empty;
            if (m_data.blueAirplaneStatus.isFire == 1)
            {
                is_assitanting.text = "支援中";
            }
            else
            {
                is_assitanting.text = string.Empty;
            }
            int count = 3 - m_data.blueAirplaneStatus.countleft;
            assisntcount.text = "支援次数:" + count;
        }
    }


    void UpdateGuard()
    {//机器人为哨兵时检测哨兵是否状态
        // Only the two guard ids show the patrol countdown; every other row clears it.
        if (m_robotID != HeroRobotLaunchConfig.S_GUARD_RED && m_robotID != HeroRobotLaunchConfig.S_GUARD_BLUE)
        {
            CheckPatrolArea.text = string.Empty;
            return;
        }
        if (m_robotID == HeroRobotLaunchConfig.S_GUARD_RED)
        {
            UpdatePatrolAreaStatus(TeamID.Red);
        }
         
        else
        {
            UpdatePatrolAreaStatus(TeamID.Blue);
        }
    }

    void UpdatePatrolAreaStatus(TeamID teamid)
    {
        if (m_data.teamInfos[(int)teamid].isCountDownActive == 1)
        {
            // The countdown is cut to whole seconds by the int cast, so 4.7 is shown as 4.
            CheckPatrolArea.text = "离开巡逻区" + (int)m_data.teamInfos[(int)teamid].guardLeftPatrolAreatime + "s";
        }
        else
        {
            CheckPatrolArea.text = string.Empty;
        }
    }





    /// <summary>
    /// Header and body buttons share one handler, which opens the power panel or sends a message
    /// depending on the judge widget.
    /// </summary>
    void InitButtonsCallBack()
    {
        btn_reset.AddListener(OnResetRobot);
        btn_revive.AddListener(OnReviveRobot);
        btn_kill.AddListener(OnKillRobot);
        btn_kickClient.AddListener(OnKickClient);

        btn_header.AddListener(OnRobotItemClickEvent);
        btn_item.AddListener(OnRobotItemClickEvent);

        airplaneBtn.AddListener(OnNotCanAdd);
    }

    /// <summary>
    /// Covers all seven row buttons, including the airplane button; EnableButtonsCallBack below
    /// must list the same set.
    /// </summary>
    void DisableButtonsCallBack()
    {
        btn_reset.SetIsAble(false);
        btn_revive.SetIsAble(false);
        btn_kill.SetIsAble(false);
        btn_kickClient.SetIsAble(false);
        btn_header.SetIsAble(false);
        btn_item.SetIsAble(false);

        airplaneBtn.SetIsAble(false);
    }


    void EnableButtonsCallBack()
    {
        btn_reset.SetIsAble(true);
        btn_revive.SetIsAble(true);
        btn_kill.SetIsAble(true);
        btn_kickClient.SetIsAble(true);
        btn_header.SetIsAble(true);
        btn_item.SetIsAble(true);

        airplaneBtn.SetIsAble(true);
    }

    private void OnNotCanAdd()
    {
        // The command is sent only for the two airplane ids, but the sent-request box is shown
        // after the id checks either way.
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox(("未连接服务器"));
            return;
        }
        if (m_robotID == HeroRobotLaunchConfig.AIRPLANE_RED)
        {
            GMWidget.SendGMComment("-airportnotcan {0}", (int)HeroRobotLaunchConfig.AirPlanePayLoad.FIRE_A);
        }
        if (m_robotID == HeroRobotLaunchConfig.AIRPLANE_BLUE)
        {
            GMWidget.SendGMComment("-airportnotcan {0}", (int)HeroRobotLaunchConfig.AirPlanePayLoad.FIRE_B);
        }

        UIWidgetFactory.ShowMessageBox(("已发送不可加弹请求"),1f);

    }


    /// <summary>
    /// 机器人重置
    /// </summary>
    void OnResetRobot()
    {
        if (CheckException())
        {
            return;
        }
        // Reset and revive do nothing, with no message, while progress is RUN or FINISH.
        if (m_data.progress != (int)HeroRobotLaunchConfig.GameProgress.RUN
            && m_data.progress != (int)HeroRobotLaunchConfig.GameProgress.FINISH)
        {
            UIWidgetFactory.ConfirmOrder("Confirm {0} Robot Reset", "-reset {0}", this.m_robotID);
        }
    }

    /// <summary>
    /// 机器人复活
    /// </summary>
    void OnReviveRobot()
    {
        if (CheckException())
        {
            return;
        }
        if (m_data.progress != (int)HeroRobotLaunchConfig.GameProgress.RUN
            && m_data.progress != (int)HeroRobotLaunchConfig.GameProgress.FINISH)
        {
            UIWidgetFactory.ConfirmOrder("Revive {0}", "-relive {0}", this.m_robotID);
        }
    }

    /// <summary>
    /// 机器人致命伤
    /// </summary>
    void OnKillRobot()
    {
        if (CheckException())
        {
            return;
        }

        // A robot already at 0 HP or below whose death sub state is EXCEED_LIFE_LIMIT gets a
        // message box instead of a kill confirmation.
        if (m_data.robots[m_robotID].curhp<=0 && m_data.robots[m_robotID].robotStatus.deathSubState==(int)RuleData.CAUSE_OF_DEATH.EXCEED_LIFE_LIMIT)
        {
            UIWidgetFactory.ShowMessageBox("该机器人已被罚下");
            return;
        }
        UIWidgetFactory.ConfirmOrder("Confirm {0} Robot Defeat", "-kill {0}", m_robotID);
    }


    void OnKickClient()
    {
        // Kicking skips CheckException, so it can be confirmed while the robot is offline or
        // before the game starts.
        UIWidgetFactory.ConfirmOrder("Confirm {0} Robot Ejection", "-kickclient {0}", this.m_robotID);
    }

    bool CheckException()
    {
        // Returns true after showing a message box when progress is NOT_STARTED or the robot is
        // not connected; callers then stop.
        if (m_data.progress == (int)HeroRobotLaunchConfig.GameProgress.NOT_STARTED)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return true;
        }

        if (!m_data.robots[m_robotID].robotStatus.connState)
        {
            UIWidgetFactory.ShowMessageBox("该机器人未连接服务器");
            return true;
        }

        return false;
    }

    void OnRobotItemClickEvent()
    {
        // While a judge widget is open, a click sends its message to this robot instead of opening
        // the power panel.
        if (m_mainUI.m_judgeWidget == null)
        {
            OnHeaderShowPower();
        }
        else
        {
            OnSendJudgeMessage();
        }
    }

    void OnHeaderShowPower()
    {
        // The panel prefab needs a PowerSubPanel on its root and a PowerPlot in a child; both are
        // given this row's robot id.
        GameObject go = PannelManager.CreatePannel("Prefabs/PowerSubPanel/PowerSubpanel", true);
        PowerSubPanel powerSubPanel= go.GetComponent<PowerSubPanel>();
        powerSubPanel.robotID = m_robotID;

        PowerPlot powerPlot = go.GetComponentInChildren<PowerPlot>();
        powerPlot.robotID = m_robotID;
    }

    void OnSendJudgeMessage()
    {
        string msg = m_mainUI.m_judgeWidget.GetMessage();
        GMWidget.SendGMComment("-sendmsgtoclient {0} {1}", m_robotID, msg);
        // Destroying the widget and clearing the reference means the next click opens the power
        // panel again.
        Destroy(m_mainUI.m_judgeWidget.gameObject);
        m_mainUI.m_judgeWidget = null;
    }

    void OnDestroy()
    {
        ThreadPool.MainLoop.RemoveMessage(ProtoDef.RobotResurgenceNotify, OnRobotResurgenceNotify);
    }

    private void OnRobotResurgenceNotify(RecvProtoEvent ev)
    {
        if (((RobotResurgenceNotify)ev.proto).robotId == m_robotID)
        {
            // Six yoyo loops of 0.5 seconds grow the label to 2.5 and back three times, ending at
            // its starting scale after 3 seconds.
            robot_survival_state.transform.DOScale(2.5f, 0.5f).SetLoops(6, LoopType.Yoyo);
        }
    }

    private void OnRFIDNotify(RecvProtoEvent ev)
    {
    }





}

/*
 * Runs the referee's self-check exception panel around the pre-match stages. Update polls
 * DataManager for connection, progress, remaining time and exception flags, opens the panel,
 * rewrites its labels and sends "-pause"; the buttons and the ContinueSelfCheck, PauseSelfCheck
 * and ContinuePrepare events hide it or send "-resume". The labels bt1, bt2 and bt3 double as
 * state: each click handler branches on the text last written to its button. Three flags, reset on
 * every progress change, gate the work: m_isIgnore stops exception checks, m_hasEx keeps the
 * prompt from reopening each frame, and m_prepareIgnore stops the preparing-stage auto pause.
 */
using UnityEngine;
using TMPro;


//自检异常处理（断连在NetWidget.cs~ OnRobotException中实现）
public class SelfcheckExWidget : MonoBehaviour
{

    //按钮
    public ComplexBtn btnContinue;
    public ComplexBtn btnIgonore;
    public ComplexBtn btnPrepareIgonore;
    public TextMeshPro ErrorTip;
    public TextMeshPro lineUpError;
    public TextMeshPro bt1;
    public TextMeshPro bt2;
    public TextMeshPro bt3;

    DataManager m_dataMgr;
    /// <summary>
    /// Last progress seen by Update; any difference from DataManager.progress triggers the flag
    /// reset there.
    /// </summary>
    int m_gameProgress;

    public GameObject m_exWidget;

    bool m_isIgnore;//是否已处理，点过继续或者忽略

    bool m_hasEx;//是否有异常，一旦被清除后忽略，目前仅用于机器人异常，485tag异常通过超过10秒强制解除
    /// <summary>
    /// While false, Update runs the preparing-stage clear-field prompt and auto pause; it is set by
    /// the confirm/resume button, by OnContinuePrepare or by any progress other than Preparing.
    /// </summary>
    bool m_prepareIgnore;

    // Use this for initialization
    void Start()
    {
        m_dataMgr = DataManager.Instance;
        m_gameProgress = 0;

        m_exWidget.SetActive(false);
        lineUpError.gameObject.SetActive(false);

        btnContinue.AddListener(OnClickContinue);
        btnIgonore.AddListener(OnClickIgonore);
        btnPrepareIgonore.AddListener(OnClickPrepareIgnore);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.LineupWarning, OnLineUpException);

        ThreadPool.MainLoop.RegisterMessage(EventDef.ContinueSelfCheck, OnContinueSelfCheck);
        ThreadPool.MainLoop.RegisterMessage(EventDef.PauseSelfCheck, OnPauseSelfCheck);

        ThreadPool.MainLoop.RegisterMessage(EventDef.ContinuePrepare, OnContinuePrepare);
    }
    //阵容不足
    void OnLineUpException(RecvProtoEvent ev)
    {
        //大师赛
        if (m_dataMgr.GameMode == GameMode.TwentyFirst)
        {
            lineUpError.text = string.Format("机器人阵容不符合规则规定(上场数量异常)，请裁判自主判罚");
            lineUpError.gameObject.SetActive(true);
        }
        else
        {
            //阵容不足--A赛/轮次赛
            if (((LineupWarning)ev.proto).IsFirstGame == 1)
                lineUpError.text = string.Format("首局机器人阵容须满足以下要求：英雄+步兵+哨兵>=2");
            else
                lineUpError.text = string.Format("每局机器人阵容须满足以下要求：英雄+步兵<=2，且步兵机器人只允许3号步兵、4号步兵登录");
            lineUpError.gameObject.SetActive(true);

            // Other modes pause the match and open the panel with whatever ErrorTip and button
            // labels it last had.
            GMWidget.SendGMComment("-pause");
            m_exWidget.SetActive(true);
        }
    }


    //=================统一按钮事件==================
    //第一个按钮：继续
    void OnClickContinue()
    {
        //是暂停按钮
        if (bt1.text == "暂停")
        {
            GMWidget.SendGMComment("-pause");
            ErrorTip.text = "出现异常，自检已暂停出";
            bt1.text = "继续,已解除异常";
            bt2.text = "忽略,不再检测异常";

            m_exWidget.SetActive(true);
        }
        //第一个按钮是继续按钮
        else
        {
            GMWidget.SendGMComment("-resume");
            m_exWidget.SetActive(false);
            lineUpError.gameObject.SetActive(false);
            // Clearing m_hasEx and the robot flag lets a later exception raise the prompt again;
            // m_isIgnore is left as it is, so checking goes on.
            m_hasEx = false;
            ClearExceptionFlag();
        }
    }
    //第二个按钮：忽略
    void OnClickIgonore()
    {
        //是忽略按钮
        if (bt2.text == "忽略")
        {
            m_exWidget.SetActive(false);
            lineUpError.gameObject.SetActive(false);
            m_isIgnore = true;
            lineUpError.text = string.Empty;
        }
        //是恢复按钮
        else
        {
            GMWidget.SendGMComment("-resume");
            m_exWidget.SetActive(false);
            lineUpError.gameObject.SetActive(false);
            m_isIgnore = true;
            lineUpError.text = string.Empty;
        }

    }
    void OnClickPrepareIgnore()
    {
        //是暂停按钮--忽略自动暂停
        if (bt3.text == "确认")
        {
            Debug.Log("解除自动暂停");
            m_exWidget.SetActive(false);
            lineUpError.gameObject.SetActive(false);
            m_prepareIgnore = true;
            lineUpError.text = string.Empty;
        }
        //是恢复按钮
        else if (bt3.text == "恢复")
        {
            GMWidget.SendGMComment("-resume");
            Debug.Log("解除自动暂停");
            m_exWidget.SetActive(false);
            lineUpError.gameObject.SetActive(false);
            m_prepareIgnore = true;
            lineUpError.text = string.Empty;
        }
    }
    //=================统一按钮事件==================



    // Update is called once per frame
    void Update()
    {
        //20200611断连重连界面会打开，不管
        if (m_dataMgr.LoginStatus != STATUS.Connected)
            return;

        // Returning here keeps m_gameProgress unchanged, so the reset below waits until the match
        // has left NotStart and the connection is up.
        if (m_dataMgr.progress == GameProgress.NotStart) return;

        if (m_gameProgress != m_dataMgr.progress)
        {
            m_gameProgress = m_dataMgr.progress;
            //初始化状态,方便切换赛制后
            //开赛前还弹出上一场比赛的异常提示
            if (m_gameProgress == GameProgress.Prepared)
            {
                m_isIgnore = false;        //可检测
                m_hasEx = false;
                ClearExceptionFlag();    //可检测
            }
            else
            {
                m_isIgnore = true;       //不可检测
                m_hasEx = false;
                m_exWidget.SetActive(false);
                lineUpError.gameObject.SetActive(false);
                ClearExceptionFlag();
            }
            //准备阶段的自动暂停
            if (m_gameProgress == GameProgress.Preparing)
                m_prepareIgnore = false;
            else
            {
                // Leaving Preparing also brings back the continue and ignore buttons that the
                // preparing prompt hides.
                m_prepareIgnore = true;
                ChangePrepareIgnoreBtn(false);
            }
        }

        //自检自动暂停只在准备阶段
        if (!m_prepareIgnore)
        {
            //30秒到剩下10秒时，显示提示框
            if (m_gameProgress == GameProgress.Preparing && m_dataMgr.leftTime <= 30 && m_dataMgr.leftTime > 10)
            {
                ChangePrepareIgnoreBtn(true);
                ErrorTip.text = "请确保场内清场完毕";
                bt3.text = "确认";
                if (!m_exWidget.activeSelf)
                {
                    m_exWidget.SetActive(true);
                }
            }
            //剩下10秒到0秒，自动暂停
            else if (m_gameProgress == GameProgress.Preparing && m_dataMgr.leftTime <= 10 && m_dataMgr.leftTime > 0 && !m_dataMgr.isPaused)
            {
                // Sent on each frame while isPaused is still false, until DataManager reports the
                // pause.
                GMWidget.SendGMComment("-pause");
                ChangePrepareIgnoreBtn(true);
                ErrorTip.text = "请确保场内清场完毕可恢复";
                bt3.text = "恢复";
                if (!m_exWidget.activeSelf)
                {
                    m_exWidget.SetActive(true);
                }
            }
        }

        //以下均为异常检测
        if (!m_isIgnore)
        {
            bool isException = false;
            //保本赛、次数赛的站位异常需要暂停
            isException |= m_dataMgr.hasRobotException;

            if (m_dataMgr.GameMode == GameMode.TwentyFirst)
            {
            }
            else
            {
                isException |= m_dataMgr.env_exception;
            }

            // m_hasEx makes this prompt open once per exception; the continue button or a progress
            // change clears it.
            if (isException && !m_hasEx)
            {
                m_hasEx = true;
                ErrorTip.text = "自检异常，是否暂停";
                bt1.text = "暂停";
                bt2.text = "忽略";
                m_exWidget.SetActive(true);
            }

            //有异常,剩余1到6秒时自动暂停
            if (isException && m_dataMgr.leftTime > 1 && m_dataMgr.leftTime < 6 && !m_dataMgr.isPaused)
            {
                GMWidget.SendGMComment("-pause");
                ErrorTip.text = "出现异常，自检已暂停";
                bt1.text = "继续,已解除异常";
                bt2.text = "忽略,不再检测异常";
                m_exWidget.SetActive(true);
            }
        }
    }



    //根绝不同阶段改变按钮，准备阶段只有一个确认，自检阶段需要有继续和忽略
    void ChangePrepareIgnoreBtn(bool isPrepare)
    {
        // The buttons' parent objects are toggled, so the preparing stage shows only the
        // confirm/resume button and the self-check stage shows only continue and ignore.
        if (isPrepare)
        {
            btnContinue.transform.parent.gameObject.SetActive(false);
            btnIgonore.transform.parent.gameObject.SetActive(false);
            btnPrepareIgonore.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            btnContinue.transform.parent.gameObject.SetActive(true);
            btnIgonore.transform.parent.gameObject.SetActive(true);
            btnPrepareIgonore.transform.parent.gameObject.SetActive(false);
        }
    }

    void ClearExceptionFlag()
    {
        // Only the robot flag is reset; env_exception is not touched, so if it is still set the
        // next Update sees an exception with m_hasEx false and reopens the prompt.
        m_dataMgr.hasRobotException = false;
    }
    void OnContinueSelfCheck(ContinueSelfCheckEvent ev)
    {
        Debug.Log("忽略异常");
        m_exWidget.SetActive(false);
        lineUpError.gameObject.SetActive(false);
        m_isIgnore = true;
        lineUpError.text = string.Empty;
    }
    //准备时间小于10秒，强制触发
    void OnContinuePrepare(ContinuePrepareEvent ev)
    {
        // Matches the second prepare branch of Update: it acts only in the last 10 seconds of
        // Preparing while the auto pause is armed, and sends no resume itself.
        if (DataManager.Instance.progress == GameProgress.Preparing && m_dataMgr.leftTime <= 10 && m_dataMgr.leftTime > 0 && !m_prepareIgnore)
        {
            Debug.Log("解除自动暂停");
            m_exWidget.SetActive(false);
            lineUpError.gameObject.SetActive(false);
            m_prepareIgnore = true;
            lineUpError.text = string.Empty;
        }
    }

    void OnPauseSelfCheck(PauseSelfCheckEvent ev)
    {
        // Relabels only an open panel, turning the pause prompt into the paused state with
        // continue and ignore choices.
        if (m_exWidget.activeSelf)
        {
            ErrorTip.text = "出现异常，自检已暂停";
            bt1.text = "继续,已解除异常";
            bt2.text = "忽略,不再检测异常";
        }
    }

    /// <summary>
    /// Removes the four registrations made in Start; this public method is not Unity's OnDestroy,
    /// so it runs only when called.
    /// </summary>
    public void Destroy()
    {
        ThreadPool.MainLoop.RemoveMessage(ProtoDef.LineupWarning);

        ThreadPool.MainLoop.RemoveMessage(EventDef.ContinueSelfCheck);
        ThreadPool.MainLoop.RemoveMessage(EventDef.PauseSelfCheck);
        ThreadPool.MainLoop.RemoveMessage(EventDef.ContinuePrepare);
    }
}

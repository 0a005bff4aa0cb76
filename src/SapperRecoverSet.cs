/*
 * Lets an operator enable or disable one team's sapper card and watch its state. The two buttons
 * send "-enablesappercard <teamid> 1" or "0" GM commands. Update copies DataManager's red or blue
 * card flag into the state text on each frame. Recover-card exception messages for this team write
 * a robot tag into extip, which the clear button or any progress notification empties again.
 */
using UnityEngine;
using TMPro;


//设置工兵补救模式下，拆弹卡的启用和停用
public class SapperRecoverSet : MonoBehaviour
{
    //当前状态
    public TextMeshPro state;
    //异常提示
    public TextMeshPro extip;

    DataManager m_data;

    public ComplexBtn CardEnable;       //启用
    public ComplexBtn CardDisable;      //停用
    public ComplexBtn ClearState;       //清空拆弹卡状态

    public int teamid;
    // Use this for initialization
    void Start () {
        CardEnable.AddListener(OnCardEnable);
        CardDisable.AddListener(OnCardDisable);
        ClearState.AddListener(OnClearState);


        extip.text = string.Empty;

        ThreadPool.MainLoop.RegisterMessage(ProtoDef.RecoverCardException, OnRecoverCardException);
        ThreadPool.MainLoop.RegisterMessage(EventDef.GameProgressNotify, OnGameProgressNotify);
	}

    void OnGameProgressNotify(GameProgressNotify notify)
    {
        extip.text = string.Empty;
    }

    void OnClearState()
    {
        // Clears only the local tip; no command is sent.
        extip.text = string.Empty;
    }

    void OnCardDisable()
    {
        GMWidget.SendGMComment(string.Format("-enablesappercard {0} 0",teamid));
    }
    void OnCardEnable()
    {
        GMWidget.SendGMComment(string.Format("-enablesappercard {0} 1", teamid));

    }
	// Update is called once per frame
	void Update () {
        //根据当前状态显示
        if (teamid == 0)
        {
            if (DataManager.Instance.redsappercard == 1)
            {
                state.text = "启用";
                state.color = Color.green;
            }
            else if(DataManager.Instance.redsappercard == 0)
            {
                state.text = "停用";
                state.color = Color.yellow;
            }
        }else if(teamid == 1)
        {
            if (DataManager.Instance.bluesappercard == 1)
            {
                state.text = "启用";
                state.color = Color.green;
            }
            else if (DataManager.Instance.bluesappercard == 0)
            {
                state.text = "停用";
                state.color = Color.yellow;
            }
        }
	}

    void OnRecoverCardException(RecvProtoEvent ev)
    {
        ExceptionRecoverCardData data = (ExceptionRecoverCardData)ev.proto;
        if(data.teamid == teamid)
        {
            if (teamid == 0)
            {
                extip.text = string.Format("R{0}异常", data.robotid);
            }
            else
                extip.text = string.Format("B{0}异常", data.robotid -100);
        }

    }


}

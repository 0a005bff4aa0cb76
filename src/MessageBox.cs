/*
 * Shows a message panel whose text comes from one of the SetMessage overloads. With a show time it
 * counts down in the close label and closes itself. A time of -1 keeps it open until the close
 * button is pressed. Closing is handed to PannelManager.DestroyPannel.
 */
using UnityEngine;
using TMPro;

public class MessageBox : MonoBehaviour
{
    [SerializeField]public TextMeshPro text_msg;
    [SerializeField]public TextMeshPro text_time;
    [SerializeField]public ComplexBtn btn_close;

    private float m_showTime   = 0;
    private float m_showTiming = 0;

	// Use this for initialization
	void Start ()
    {
        this.InitButtonCallback();
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		// m_showTime starts at 0, so unless SetMessage runs before the first Update, the box
		// closes on that frame.
		if(m_showTime != -1)
        {
            m_showTiming += Time.deltaTime;
            // Rounds up the time left: with a show time of 3, after 0.4 s ceil(2.6) shows
            // "Close（3）".
            int seconds = Mathf.CeilToInt(m_showTime - m_showTiming);
            text_time.text = string.Format("Close（{0}）", seconds);
            
            if(m_showTiming >= m_showTime)
            {
                OnClose();
            }

        }
	}

    public void SetMessage(string _msg)
    {
        m_showTime = -1;
        m_showTiming = 0;
        text_msg.text = _msg;
    }

    public void SetMessage(string _msg,params object[] args)
    {
        string str = string.Format(_msg, args);
        text_msg.text = str;
        m_showTiming = 0;
        m_showTime = -1;
    }

    public void SetMessage(string _msg, float _showTime)
    {
        m_showTiming = 0;
        text_msg.text = _msg;
        this.m_showTime = _showTime;
    }

    public void SetMessage(string _msg,float _showTime,params object[] args)
    {
        string str = string.Format(_msg, args);
        this.m_showTime = _showTime;
        text_msg.text = str;
        m_showTiming = 0;
    }

    private void InitButtonCallback()
    {
        btn_close.AddListener(OnClose);
    }

    private void OnClose()
    {
        PannelManager.DestroyPannel();
    }


}

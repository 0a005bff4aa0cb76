using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 能量机关设置面板
/// </summary>
public class RunePanel : MonoBehaviour
{
    public ComplexBtn stop;


    // Use this for initialization
    void Start()
    {
        stop.AddListener(OnStop);
    }
	
	// Update is called once per frame
	void Update ()
    {

    }

    void OnStop()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            //紧急停止
            GMWidget.SendGMComment("-rune {0} {1}", 1, 11);
            // Code 11 is sent to both rune ids 1 and 2.
            GMWidget.SendGMComment("-rune {0} {1}", 2, 11);
            UIWidgetFactory.ShowMessageBox("已发送紧急停止请求");
        }
    }
}

using UnityEngine;

/// <summary>
/// Opens the console's pop-ups as panels: message boxes and the confirm box for a robot order.
/// </summary>
public class UIWidgetFactory
{
    const string messageBoxPath = "Prefabs/MessageBox/MessageBox";
    const string confirmBoxPath = "Prefabs/ConfirmBox/ConfirmBox";

    public static void ShowMessageBox(string msg)
    {
        PannelManager.CreatePannel(messageBoxPath, false).GetComponent<MessageBox>().SetMessage(msg);
    }

    /// <summary>
    /// The box closes itself after showTime seconds.
    /// </summary>
    public static void ShowMessageBox(string msg, float showTime)
    {
        PannelManager.CreatePannel(messageBoxPath, false).GetComponent<MessageBox>().SetMessage(msg, showTime);
    }

    public static void ShowMessageBoxStaticMask(string msg)
    {
        PannelManager.CreatePannel(messageBoxPath, true).GetComponent<MessageBox>().SetMessage(msg);
    }

    /// <summary>
    /// Asks before sending: the title and order are formats, given the robot's name and id.
    /// </summary>
    public static void ConfirmOrder(string title, string order, int robotId)
    {
        ConfirmBox box = PannelManager.CreatePannel(confirmBoxPath, true).GetComponent<ConfirmBox>();
        box.text_title.text = string.Format(title, Utility.GetRobotNameByRobotId(robotId));
        box.order = string.Format(order, robotId);
    }
}

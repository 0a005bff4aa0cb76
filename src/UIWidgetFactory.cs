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

    /// <summary>
    /// The mask stays static: a click on it closes nothing, only the box's close button does.
    /// </summary>
    public static void ShowMessageBoxStaticMask(string msg)
    {
        GameObject box = PannelManager.CreatePannel(messageBoxPath, true);
        box.transform.Find("mask").GetComponent<ComplexBtn>().SetIsAble(false);
        box.GetComponent<MessageBox>().SetMessage(msg);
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

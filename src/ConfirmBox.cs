using TMPro;
using UnityEngine;

/// <summary>
/// Confirm box for an order: OK sends it to the server and closes, cancel only closes.
/// </summary>
public class ConfirmBox : MonoBehaviour
{
    public TextMeshPro text_title;
    public ComplexBtn btn_ok;
    public ComplexBtn btn_cancel;
    [HideInInspector]
    public string order;

    void Start()
    {
        btn_ok.AddListener(OnOk);
        btn_cancel.AddListener(OnCancel);
    }

    void OnOk()
    {
        GMWidget.SendGMComment(order);
        PannelManager.DestroyPannel();
    }

    void OnCancel()
    {
        PannelManager.DestroyPannel();
    }
}

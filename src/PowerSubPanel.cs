using UnityEngine;

/// <summary>
/// Sub-panel with one robot's power plot; its return button closes it.
/// </summary>
public class PowerSubPanel : MonoBehaviour
{
    public int robotID;
    public ComplexBtn btn_return;

    void Start()
    {
        btn_return.AddListener(OnReturn);
    }

    void OnReturn()
    {
        PannelManager.DestroyPannel();
    }
}

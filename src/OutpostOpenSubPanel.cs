/*
 * Wires one button so that each click asks PannelManager to create the outpost panel from its
 * prefab path, passing true.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// OutpostOpenSubPanel.cs
/// 功能：打开前哨站子面板
/// </summary>
public class OutpostOpenSubPanel : MonoBehaviour
{
    public ComplexBtn BtnOpenSubPanel;
    void Start()
    {
        BtnOpenSubPanel.AddListener(OnBtnOpenSubPanel);
    }

    void OnBtnOpenSubPanel()
    {
        PannelManager.CreatePannel("Prefabs/EnvWidget/OutpostPanel", true);
    }

    void Update()
    {

    }
}

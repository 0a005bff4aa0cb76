/*
 * Plots one robot's power history against a threshold line on a WMG graph and lets the user edit
 * the threshold. Both series are cleared and refilled from DataManager every frame. The number
 * typed into the input field is stored on the DataManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerPlot : MonoBehaviour
{
    public int robotID;
    public WMG_Axis_Graph PowerGraph;
    private WMG_Series m_powerSeries;
    private WMG_Series m_threasholdSeries;
    private DataManager m_data;

    public TMPro.TMP_InputField inputTx;

    void Start ()
    {
        m_data = DataManager.Instance;
        PowerGraph.legend.hideLegend = true;
        this.m_powerSeries = PowerGraph.addSeries();
        this.m_threasholdSeries = PowerGraph.addSeries();
        m_threasholdSeries.lineColor = Color.red;
        m_threasholdSeries.hidePoints = true;
        m_powerSeries.StartRealTimeUpdate();
        inputTx.text = "" + m_data.powerThreashold;
        inputTx.onEndEdit.AddListener(OnEnterThreashold);
    }
	
	void Update ()
    {
        UpdateSeries();
	}

    public void UpdateSeries()
    {
        m_powerSeries.pointValues.Clear();
        m_threasholdSeries.pointValues.Clear();
        // Because both series are cleared first, a missing robot or power list leaves both lines
        // empty instead of showing old points.
        if (m_data.robots[robotID] == null || m_data.robots[robotID].robotPower == null)
            return;
        m_threasholdSeries.pointValues.AddRange(m_data.powerThreashlodSeries);
        m_powerSeries.pointValues.AddRange(m_data.robots[robotID].robotPower);
    }

    private void OnEnterThreashold(string input)
    {

        float number = 0;

        // Text that does not parse as a number leaves the stored threshold unchanged, while the
        // field keeps showing the typed text.
        if (float.TryParse(input, out number))
        {
            m_data.powerThreashold = number;
        }
    }
}

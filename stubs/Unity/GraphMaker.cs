// Stand-in for the Graph Maker plug-in (not its code): a graph that keeps its series and draws
// nothing; Player.Screen lists their points.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WMG_Axis_Graph : MonoBehaviour
{
    public WMG_Legend legend = new WMG_Legend();
    public List<WMG_Series> lineSeries = new List<WMG_Series>();

    public WMG_Series addSeries()
    {
        var series = new WMG_Series();
        lineSeries.Add(series);
        return series;
    }
}

[Serializable]
public class WMG_Legend
{
    public bool hideLegend;
}

public class WMG_Series
{
    public Color lineColor;
    public bool hidePoints;
    public List<Vector2> pointValues = new List<Vector2>();

    public void StartRealTimeUpdate() { }
}

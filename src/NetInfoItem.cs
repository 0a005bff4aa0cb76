/*
 * Fills one row of the network panel for one robot: delay, plus up and down bandwidth and loss for
 * the WiFi and VTM links. SetRobotID must run before Start, because Start writes the name label
 * from robot_id. NetInfoPanel calls it right after Instantiate, which comes before Start. Each
 * frame Update reads the robot's networdinfo from DataManager and rewrites the text and colour of
 * every value label, or shows dashes through Clear.
 */
using UnityEngine;
using TMPro;

public class NetInfoItem : MonoBehaviour
{
    /// <summary>
    /// 0 means no robot is assigned, and Update then does nothing.
    /// </summary>
    private int robot_id;

    //显示
    private TextMeshPro RobotIDText;
    private TextMeshPro Delay;
    private TextMeshPro wifi_DowmBandWidth;
    private TextMeshPro wifi_UpLoss;
    private TextMeshPro wifi_DownLoss;
    private TextMeshPro wifi_UpBandWidth;
    private TextMeshPro vtm_UpBandWidth;
    private TextMeshPro vtm_DowmBandWidth;
    private TextMeshPro vtm_UpLoss;
    private TextMeshPro vtm_DownLoss;


    private DataManager data;

    void Start ()
    {
        data = DataManager.Instance;
         
        //显示
        RobotIDText = transform.Find("Robotid").GetComponent<TextMeshPro>();
        RobotIDText.text = Utility.GetRobotNameByRobotId(robot_id);
        Delay = transform.Find("Delay").GetComponent<TextMeshPro>();

        wifi_UpBandWidth = transform.Find("WiFi/UpBandWidth").GetComponent<TextMeshPro>();
        wifi_DowmBandWidth = transform.Find("WiFi/DowmBandWidth").GetComponent<TextMeshPro>();
        wifi_UpLoss = transform.Find("WiFi/UpLoss").GetComponent<TextMeshPro>();
        wifi_DownLoss = transform.Find("WiFi/DownLoss").GetComponent<TextMeshPro>();
        vtm_UpBandWidth = transform.Find("VTM/UpBandWidth").GetComponent<TextMeshPro>();
        vtm_DowmBandWidth = transform.Find("VTM/DowmBandWidth").GetComponent<TextMeshPro>();
        vtm_UpLoss = transform.Find("VTM/UpLoss").GetComponent<TextMeshPro>();
        vtm_DownLoss = transform.Find("VTM/DownLoss").GetComponent<TextMeshPro>();
    }

    public void SetRobotID(int robotid)
    {
        this.robot_id = robotid;
    }

    // Update is called once per frame
    void Update ()
    {
        if (robot_id == 0)
        {
            return;
        }
        // Robots with no data or disconnected show dashes in white instead of stale figures.
        if (data.robots[robot_id] == null || !data.robots[robot_id].robotStatus.connState)
        {
            Clear();
            return;
        }

        // 65535 is shown as "N/A". The colour test still runs on that value, so it lands in the
        // red band. The bands are white up to 50, yellow above 50 up to 100, and red above 100.
        Delay.text = data.robots[robot_id].networdinfo.delay == 65535 ? "N/A" : "" + data.robots[robot_id].networdinfo.delay;
        if (data.robots[robot_id].networdinfo.delay <= 50)
        {
            Delay.color = Color.white;
        }
        else if (data.robots[robot_id].networdinfo.delay > 50 && data.robots[robot_id].networdinfo.delay <= 100)
        {
            Delay.color = Color.yellow;
        }
        else
        {
            Delay.color = Color.red;
        }

        wifi_UpBandWidth.text = "" + data.robots[robot_id].networdinfo.wifi_uplink_speed;
        // A speed of zero is flagged red, and any other value is white.
        if (data.robots[robot_id].networdinfo.wifi_uplink_speed == 0) //红色
        {
            wifi_UpBandWidth.color = Color.red;
        }
        else
        {
            wifi_UpBandWidth.color = Color.white;
        }

        wifi_DowmBandWidth.text = "" + data.robots[robot_id].networdinfo.wifi_downlink_speed;
        if (data.robots[robot_id].networdinfo.wifi_downlink_speed == 0) //红色
        {
            wifi_DowmBandWidth.color = Color.red;
        }
        else
        {
            wifi_DowmBandWidth.color = Color.white;
        }

        // Uplink loss is shown as received, with 65535 shown as "N/A". Up to 1 is white, above 1
        // up to 5 is yellow, and anything higher is red, so "N/A" shows red.
        wifi_UpLoss.text = data.robots[robot_id].networdinfo.wifi_uplink_PLR == 65535 ? "N/A" : "" + data.robots[robot_id].networdinfo.wifi_uplink_PLR;
        if (data.robots[robot_id].networdinfo.wifi_uplink_PLR <= 1)     //白色
        {
            wifi_UpLoss.color = Color.white;
        }
        else if (data.robots[robot_id].networdinfo.wifi_uplink_PLR > 1 && data.robots[robot_id].networdinfo.wifi_uplink_PLR <= 5)  // 黄色
        {
            wifi_UpLoss.color = Color.yellow;
        }
        else
        {
            wifi_UpLoss.color = Color.red;
        }

        // Downlink loss is divided by 100 with integer division before it is shown and coloured.
        // For example, 99 becomes 0, 250 becomes 2 (yellow), 599 becomes 5 (yellow) and 600
        // becomes 6 (red). There is no 65535 check here, so that value shows as 655.
        int wifiloss = data.robots[robot_id].networdinfo.wifi_downlink_PLR / 100;
        wifi_DownLoss.text = "" + wifiloss;
        if (wifiloss <= 1)
        {
            wifi_DownLoss.color = Color.white;
        }
        else if (wifiloss > 1 && wifiloss <= 5)
        {
            wifi_DownLoss.color = Color.yellow;
        }
        else
        {
            wifi_DownLoss.color = Color.red;
        }

        vtm_UpBandWidth.text = "" + data.robots[robot_id].networdinfo.vt_uplink_speed;
        if (data.robots[robot_id].networdinfo.vt_uplink_speed == 0)     //红色
        {
            vtm_UpBandWidth.color = Color.red;
        }
        else
        {
            vtm_UpBandWidth.color = Color.white;
        }

        vtm_DowmBandWidth.text = "" + data.robots[robot_id].networdinfo.vt_downlink_speed;
        if (data.robots[robot_id].networdinfo.vt_downlink_speed == 0)     //红色
        {
            vtm_DowmBandWidth.color = Color.red;
        }
        else
        {
            vtm_DowmBandWidth.color = Color.white;
        }

        // The VTM uplink uses the same 65535 and 1/5 rules as the WiFi uplink.
        vtm_UpLoss.text = data.robots[robot_id].networdinfo.vt_uplink_PLR == 65535 ? "N/A" : "" + data.robots[robot_id].networdinfo.vt_uplink_PLR;
        if (data.robots[robot_id].networdinfo.vt_uplink_PLR <= 1)
        {
            vtm_UpLoss.color = Color.white;
        }
        else if (data.robots[robot_id].networdinfo.vt_uplink_PLR > 1 && data.robots[robot_id].networdinfo.vt_uplink_PLR <= 5)
        {
            vtm_UpLoss.color = Color.yellow;
        }
        else
        {
            vtm_UpLoss.color = Color.red;
        }

        // Same scaling as the WiFi downlink: the received value divided by 100 and truncated.
        int vtmLoss = data.robots[robot_id].networdinfo.vt_downlink_PLR /100;
        vtm_DownLoss.text = "" + vtmLoss;
        if (vtmLoss <= 1)
        {
            vtm_DownLoss.color = Color.white;
        }
        else if (vtmLoss > 1 && vtmLoss <= 5)
        {
            vtm_DownLoss.color = Color.yellow;
        }
        else
        {
            vtm_DownLoss.color = Color.red;
        }
    }

    void Clear()
    {
        // RobotIDText is not touched here, so the row keeps showing its robot name.
        Delay.text = "-";
        wifi_DowmBandWidth.text = "-";
        wifi_UpLoss.text = "-";
        wifi_DownLoss.text = "-";
        wifi_UpBandWidth.text = "-";
        vtm_DowmBandWidth.text = "-";
        vtm_UpLoss.text = "-";
        vtm_DownLoss.text = "-";
        vtm_UpBandWidth.text = "-";

        Delay.color = Color.white;
        wifi_DowmBandWidth.color = Color.white;
        wifi_UpLoss.color = Color.white;
        wifi_DownLoss.color = Color.white;
        wifi_UpBandWidth.color = Color.white;
        vtm_DowmBandWidth.color = Color.white;
        vtm_UpLoss.color = Color.white;
        vtm_DownLoss.color = Color.white;
        vtm_UpBandWidth.color = Color.white;
    }

}

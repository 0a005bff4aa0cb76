/*
 * For one team, lists the connected robots whose packet loss is above 5, with WiFi and VTM in
 * separate labels. Both strings are rebuilt from empty every frame, so a robot drops off the list
 * once its loss falls or it disconnects.
 */
using UnityEngine;
using TMPro;

public class NetInfoTip : MonoBehaviour
{
    public TextMeshPro WifiTip;
    public TextMeshPro VTMTip;

    /// <summary>
    /// 0 selects red ids 1..7 and 1 selects blue ids 101..107. Any other value leaves both labels
    /// empty.
    /// </summary>
    public int teamid;
    void Start ()
    {
		
	}
	
	void Update ()
    {
        string wifitip = string.Empty;
        if (teamid == 0)
        {
            for (int i = 1; i <= 7; i++)
            {
                if (DataManager.Instance.robots[i] == null)
                {
                    continue;
                }

                if (DataManager.Instance.robots[i].robotStatus.connState == true)
                {
                    // Downlink loss is compared as received, with no division by 100 as
                    // NetInfoItem does, against the same limit of 5 as uplink. A value of 65535
                    // also passes this test.
                    if (DataManager.Instance.robots[i].networdinfo.wifi_uplink_PLR > 5 || DataManager.Instance.robots[i].networdinfo.wifi_downlink_PLR > 5)
                    {
                        // One entry per line: robot 3 adds "R3" followed by CR LF. Blue ids drop
                        // the 100, so robot 104 gives "B4".
                        wifitip += string.Format("R{0}\r\n", i);
                    }
                }
            }
        }
        else if(teamid == 1)
        {
            for (int i = 101; i <= 107; i++)
            {
                if (DataManager.Instance.robots[ i] == null)
                {
                    continue;
                }

                if (DataManager.Instance.robots[ i].robotStatus.connState == true)
                {
                    if (DataManager.Instance.robots[ i].networdinfo.wifi_uplink_PLR > 5 || DataManager.Instance.robots[ i].networdinfo.wifi_downlink_PLR > 5)
                    {
                        wifitip += string.Format("B{0}\r\n", i - 100);
                    }

                }
            }
        }

        WifiTip.text = wifitip;

        string vtmtip = string.Empty;

        if (teamid == 0)
        {
            for (int i = 1; i <= 7; i++)
            {
                if (DataManager.Instance.robots[i] == null)
                {
                    continue;
                }
                if (DataManager.Instance.robots[i].robotStatus.connState == true)
                {
                    // Same test applied to the VTM link values.
                    if (DataManager.Instance.robots[i].networdinfo.vt_uplink_PLR > 5 || DataManager.Instance.robots[i].networdinfo.vt_downlink_PLR > 5)
                    {
                        vtmtip += string.Format("R{0}\r\n", i);
                    }
                }
            }
        }
        else if (teamid == 1)
        {
            for (int i = 101; i <= 107; i++)
            {
                if (DataManager.Instance.robots[i] == null)
                {
                    continue;
                }

                if (DataManager.Instance.robots[i].robotStatus.connState == true)
                {
                    if (DataManager.Instance.robots[i].networdinfo.vt_uplink_PLR > 5 || DataManager.Instance.robots[i].networdinfo.vt_downlink_PLR > 5)
                    {
                        vtmtip += string.Format("B{0}\r\n", i - 100);
                    }

                }
            }
        }

        VTMTip.text = vtmtip;
    }
}

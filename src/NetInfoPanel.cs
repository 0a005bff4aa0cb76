/*
 * Builds the network info panel in Start. It loads the NetInfoItem prefab from Resources and
 * creates seven rows per team: ids 1..7 under Red/Grid and ids 101..107 under Blue/Grid. Each row
 * gets its id before its own Start runs, then is stacked downward from the grid's local position.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetInfoPanel : MonoBehaviour
{
    private GameObject red;
    private GameObject blue;
    private Transform red_grid;
    private Transform blue_grid;

    private const string prefabPath_NetwordItem = "Prefabs/NetInfo/NetInfoItem";

    private List<GameObject> redlist;
    private List<GameObject> bluelist;


    void Start()
    {
        redlist = new List<GameObject>();        
        bluelist = new List<GameObject>();
        red = transform.Find("Red").gameObject;
        blue = transform.Find("Blue").gameObject;
        red_grid = transform.Find("Red/Grid");
        blue_grid = transform.Find("Blue/Grid");
        GameObject objItem = (GameObject)Resources.Load(prefabPath_NetwordItem);
        //数据处理
        for (int i = 1; i <= 7; i++)
        {
            GameObject tmpItem = Instantiate(objItem, red_grid, false);
            tmpItem.GetComponent<NetInfoItem>().SetRobotID(i);
            redlist.Add(tmpItem);
        }

        for (int i = 101; i <= 107; i++)
        {
            GameObject tmpItem = Instantiate(objItem, blue_grid, false);
            tmpItem.GetComponent<NetInfoItem>().SetRobotID(i);
            bluelist.Add(tmpItem);
        }

        for (int i = 0; i < redlist.Count; i++)
        {
            // Each row sits 1.1 units below the previous one, so row 3 is 3.3 below row 0. The
            // loop indexes bluelist with redlist's count, so it depends on both lists holding
            // seven entries.
            redlist[i].transform.localPosition = new Vector3(red_grid.localPosition.x, red_grid.localPosition.y - i * 1.1f, red_grid.localPosition.z);
            bluelist[i].transform.localPosition = new Vector3(blue_grid.localPosition.x, blue_grid.localPosition.y - i * 1.1f, blue_grid.localPosition.z);
        }
    }

    void Update()
    {
       
    }
}

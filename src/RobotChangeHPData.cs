/*
 * Shows a row of nine tags under a robot's Robot_Item and lights the tag that matches the reason
 * that robot died. Start builds the tags, sets them all to the normal colour and registers three
 * message handlers, which OnDestroy removes again. A death notice for this robot highlights one
 * tag. A revival notice for this robot, any game progress notice, or Update seeing the robot's HP
 * change to a value above zero resets every tag to normal.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Strip of nine cause-of-death tags under a Robot_Item; a death notice highlights the matching tag
/// and HP rising above zero, a revival or a new progress clears them all.
/// </summary>
public class RobotChangeHPData : MonoBehaviour {

    public GameObject prefab_item;

    /// <summary>
    /// Parallel arrays: slot i holds the spawned tag object and its script, and slot i also matches
    /// itemNames[i], so the death switch below picks tags by index.
    /// </summary>
    GameObject[] items_obj;
    RobotChangeHPDataItem[] items_script;
    public SpriteGrid grid;

    Robot_Item robot;

    /// <summary>
    /// The order here fixes each tag's index; changing it shifts which tag the death reasons light
    /// up.
    /// </summary>
    string[] itemNames = new string[]
    {
        "ATK","OVP","OVHT","OVSP","OFF","WARN","KILL","COLL","WIFI"
    };

    public Color normal;
    public Color highLight;

    DataManager m_data;

    /// <summary>
    /// Starts at -1 so the first frame with robot data always counts as a change and records the
    /// real HP.
    /// </summary>
    int m_hp = -1;

    void Start()
    {
        m_data = DataManager.Instance;

        // The parent must carry a Robot_Item; its m_robotID is read again on every frame and every
        // message, so the id set later through SetRobotID is the one used.
        robot = this.transform.parent.GetComponent<Robot_Item>();

        CreateItems();

        ResetColor();

        // These handlers are removed in OnDestroy with the same message ids, so the two lists must
        // be kept in step.
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.RobotDeathNotify, OnRobotDeathAck);
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.RobotResurgenceNotify, OnRobotResurgence);
        ThreadPool.MainLoop.RegisterMessage(EventDef.GameProgressNotify, OnGameProgressNotify);
    }

    /// <summary>
    /// This function is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        // if this robot id data is null, return
        if (m_data.robots[robot.m_robotID] == null)
        {
            return;
        }
        

        // if the robot hp is not eq, update hp
        if (m_hp != m_data.robots[robot.m_robotID].curhp)
        {
            // update
            m_hp = m_data.robots[robot.m_robotID].curhp;
            // if the new hp is larger than 0, reset color
            if (m_hp > 0)
            {
                ResetColor();
            }
        }
    }

    void OnDestroy()
    {
        ThreadPool.MainLoop.RemoveMessage(ProtoDef.RobotDeathNotify, OnRobotDeathAck);
        ThreadPool.MainLoop.RemoveMessage(ProtoDef.RobotResurgenceNotify, OnRobotResurgence);
        ThreadPool.MainLoop.RemoveMessage(EventDef.GameProgressNotify, OnGameProgressNotify);
    }

    void CreateItems()
    {
        items_obj = new GameObject[9];
        items_script = new RobotChangeHPDataItem[items_obj.Length];
        // Exactly nine tags are made, one per itemNames entry; each is parented locally and handed
        // to the grid for placement before it is given its name.
        for (int i = 0; i < 9; i++)
        {
            items_obj[i] = Instantiate(prefab_item, this.transform, false);
            items_script[i] = items_obj[i].GetComponent<RobotChangeHPDataItem>();
            this.grid.AddItem(items_obj[i]);
            items_script[i].Init(itemNames[i]);
        }
    }

    void OnRobotDeathAck(RecvProtoEvent ev)
    {
        RobotDeathNotify proto = (RobotDeathNotify)ev.proto;
        // Death notices arrive for every robot, so any other robot's notice is ignored.
        if (proto.robotid_death != this.robot.m_robotID)
        {
            return;
        }

        // Both OUT_TIME and ENEMY_SHOOTED light tag 0; reasons not listed change nothing. Earlier
        // highlights are not cleared here, so several tags can stay lit until the next reset.
        switch (proto.deathReason)
        {
            case (int)RuleData.CAUSE_OF_DEATH.OUT_TIME:
                items_script[0].SetColor(highLight);
                break;
            case (int)RuleData.CAUSE_OF_DEATH.ENEMY_SHOOTED:
                items_script[0].SetColor(highLight);
                break;
            case (int)RuleData.CAUSE_OF_DEATH.ENEMY_COLLIDED:
                items_script[7].SetColor(highLight);
                break;
            case (int)RuleData.CAUSE_OF_DEATH.EXCEED_LIFE_LIMIT:
                items_script[6].SetColor(highLight);
                break;
            case (int)RuleData.CAUSE_OF_DEATH.EXCEED_POWER_LIMIT:
                items_script[1].SetColor(highLight);
                break;
            case (int)RuleData.CAUSE_OF_DEATH.EXCEED_TEMPERATURE_LIMIT:
                items_script[2].SetColor(highLight);
                break;
            case (int)RuleData.CAUSE_OF_DEATH.EXCEED_EXCESS_SPEED_LIMIT:
                items_script[3].SetColor(highLight);
                break;
            case (int)RuleData.CAUSE_OF_DEATH.PATRO_CAR_STAY:
                items_script[4].SetColor(highLight);
                break;
            case (int)RuleData.CAUSE_OF_DEATH.COMM_SHILED:
                items_script[8].SetColor(highLight);
                break;
        }
    }

    void OnRobotResurgence(RecvProtoEvent ev)
    {
        if (((RobotResurgenceNotify)ev.proto).robotId != this.robot.m_robotID)
        {
            return;
        }
        ResetColor();
    }

    void OnGameProgressNotify(GameProgressNotify ev)
    {
        ResetColor();
    }

    void ResetColor()
    {
        for (int i = 0; i < items_script.Length; i++)
        {
            // Skips a slot whose spawned prefab had no RobotChangeHPDataItem component.
            if (items_script[i] == null)
            {
                continue;
            }
            items_script[i].SetColor(normal);
        }
    }
}

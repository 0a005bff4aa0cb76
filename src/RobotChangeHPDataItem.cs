using TMPro;
using UnityEngine;

/// <summary>
/// One cause-of-death tag of RobotChangeHPData: a label whose colour tells whether it is lit.
/// </summary>
public class RobotChangeHPDataItem : MonoBehaviour
{
    public TextMeshPro label;

    public void Init(string name)
    {
        label.text = name;
    }

    public void SetColor(Color color)
    {
        label.color = color;
    }
}

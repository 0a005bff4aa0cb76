using UnityEngine;

/// <summary>
/// Buff strip of a robot row; the row tells it which robot it shows.
/// </summary>
public class BuffManager : MonoBehaviour
{
    public int RobotID;
}

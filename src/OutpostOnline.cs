/*
 * Constants compared against the online field of outpost status entries.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// 前哨站离线
/// </summary>
public class OutpostOnline
{
    public const int Online = 1;
    public const int Offline = 0;
}

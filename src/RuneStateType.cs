/*
 * Byte constants 0 to 3 that name the rune states stop, disable, available and achieved.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RuneStateType
{
    public const byte stop = 0;
    public const byte disable = 1;
    public const byte available = 2;
    public const byte achieved = 3;
}

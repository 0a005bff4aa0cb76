using TMPro;
using UnityEngine;

/// <summary>
/// Input for a referee's message to a robot's client: MainUI opens it, a click on a robot row
/// sends it there.
/// </summary>
public class JudgeMessageWidget : MonoBehaviour
{
    public TMP_InputField input;

    public string GetMessage()
    {
        return input.text;
    }
}

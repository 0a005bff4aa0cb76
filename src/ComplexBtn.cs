using System;
using UnityEngine;

/// <summary>
/// Clickable button: a click runs every listener while the button is able.
/// </summary>
public class ComplexBtn : MonoBehaviour
{
    Action m_listeners;
    bool m_isAble = true;

    private void OnMouseUpAsButton()
    {
        if (m_isAble && m_listeners != null)
        {
            m_listeners();
        }
    }

    public void AddListener(Action callback)
    {
        m_listeners += callback;
    }

    /// <summary>
    /// While false, clicks do nothing.
    /// </summary>
    public void SetIsAble(bool isAble)
    {
        m_isAble = isAble;
    }
}

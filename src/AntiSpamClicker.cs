using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button whose Click event fires once for a tap and ignores taps that come too fast after it.
/// </summary>
public class AntiSpamClicker : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Seconds after a click during which further taps are ignored.
    /// </summary>
    public float Interval = 0.5f;

    public event EventHandler Click;

    private float lastClickTime = float.NegativeInfinity;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Time.unscaledTime - lastClickTime < Interval)
        {
            return;
        }
        lastClickTime = Time.unscaledTime;
        if (Click != null)
        {
            Click(this, EventArgs.Empty);
        }
    }
}

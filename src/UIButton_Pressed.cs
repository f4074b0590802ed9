/*
 * Extends Unity's Button with a downEvent callback fired on each pointer press after the base
 * handling, and exposes the protected IsPressed as a public check.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;
using UnityEngine.EventSystems;

public class UIButton_Pressed : Button
{
    public UnityAction downEvent = null;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        if (null != downEvent)
        {
            downEvent();
        }
    }

    public bool IsPressedButton()
    {
        return base.IsPressed();
    }
};

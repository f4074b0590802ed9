using UnityEngine;
using UnityEngine.EventSystems;
using uTools;
namespace uTools
{
    public enum Trigger
    {
        OnPointerEnter,
        OnPointerDown,
        OnPointerClick,
        OnPointerUp,
        OnPointerExit
    }
    public enum LoopStyle
    {
        Once,
        Loop,
        PingPong
    }
    public enum PlayDirection
    {
        /// <summary>
        /// Forward and Reverse have opposite signs, and Toggle sits at zero between them.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}

/*
 * Declares trigger, loop and direction enums, and a component that moves its local position in a
 * straight line from from to to over duration seconds, then disables itself. Begin reuses or adds
 * the component on a GameObject and restarts it.
 */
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
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// Moves transform.localPosition from "from" to "to" over duration seconds.
    /// </summary>
    public class uTweenPosition : MonoBehaviour
    {
        public Vector3 from;
        public Vector3 to;
        public float duration = 1f;

        float m_time;

        public static void Begin(GameObject go, Vector3 from, Vector3 to, float duration)
        {
            uTweenPosition comp = go.GetComponent<uTweenPosition>();
            if (comp == null)
            {
                comp = go.AddComponent<uTweenPosition>();
            }
            comp.from = from;
            comp.to = to;
            comp.duration = duration;
            // Restarting also re-enables a component that stopped after an earlier run.
            comp.ResetPosition();
        }

        public void ResetPosition()
        {
            m_time = 0f;
            transform.localPosition = from;
            enabled = true;
        }

        void Update()
        {
            m_time += Time.deltaTime;
            // Clamp01 keeps the factor in 0..1, so a frame that overshoots lands exactly on to.
            // With duration 2 and m_time 0.5, the factor is 0.25.
            float factor = Mathf.Clamp01(m_time / duration);
            transform.localPosition = Vector3.Lerp(from, to, factor);
            // 끝나면 멈춘다
            if (factor >= 1f)
            {
                enabled = false;
            }
        }
    }
}

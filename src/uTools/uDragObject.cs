using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
    /// <summary>
    /// DragObject
    /// </summary>
    [AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
    public class uDragObject : MonoBehaviour, IDragHandler
    {
        public RectTransform target;

        private RectTransform cacheTarget
        {
            get
            {
                if (target == null)
                {
                    target = GetComponent<RectTransform>();
                }
                return target;
            }
        }
        void Start()
        {
            
        }

        void Update()
        {
        }

        /// <summary>
        /// Each drag event tweens by the pointer delta over 0.02 seconds. The start point is read
        /// from target, and the tween runs on target.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            Vector3 from = cacheTarget.localPosition;
            Vector3 to = from + new Vector3(eventData.delta.x, eventData.delta.y, 0);
            uTweenPosition.Begin(cacheTarget.gameObject, from, to, 0.02f);
        }
    }
}

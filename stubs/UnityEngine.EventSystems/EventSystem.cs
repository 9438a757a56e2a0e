// Stand-in for Unity's EventSystem: a raycast over the UI's graphics, and the pointer events of the
// mouse's left button sent to the nearest handler on the hit object or its parents.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;

        /// <summary>
        /// Drops the event system it is given, which Unity's PointerEventData keeps.
        /// </summary>
        public PointerEventData(EventSystem _eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        private GameObject m_pressObj;

        void OnEnable()
        {
            current = this;
        }

        /// <summary>The active raycast-target graphics whose screen rectangle holds the point, top-most first.</summary>
        public void RaycastAll(PointerEventData _eventData, List<RaycastResult> _results)
        {
            _results.Clear();
            List<GameObject> objects = EngineLoop.LiveObjects();
            // Top-most means last in the live-object list, not Unity's sort by sorting order and
            // depth.
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                Graphic graphic = objects[i].GetComponent<Graphic>();
                RectTransform rect = objects[i].transform as RectTransform;
                if (graphic == null || !graphic.raycastTarget || rect == null)
                {
                    continue;
                }
                Vector2 centre = RectTransformUtility.WorldToScreenPoint(null, rect.position);
                // An upright box of sizeDelta around the position, ignoring pivot, scale and
                // rotation, which Unity's raycast applies.
                if (System.Math.Abs(_eventData.position.x - centre.x) <= rect.sizeDelta.x / 2 && System.Math.Abs(_eventData.position.y - centre.y) <= rect.sizeDelta.y / 2)
                {
                    _results.Add(new RaycastResult { gameObject = objects[i] });
                }
            }
        }

        private GameObject FindHandler<T>(PointerEventData _eventData)
        {
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(_eventData, results);
            for (Transform current = results.Count > 0 ? results[0].gameObject.transform : null; current != null; current = current.m_parent)
            {
                if (current.GetComponent<T>() != null)
                {
                    return current.gameObject;
                }
            }
            return null;
        }

        private static List<T> Handlers<T>(GameObject _obj)
        {
            return _obj.m_lstComponents.FindAll(component => component is T && component.m_bLive).ConvertAll(component => (T)(object)component);
        }

        void Update()
        {
            // Handles only the left mouse button and sends no pointer-exit calls, which Unity's
            // input module also sends.
            PointerEventData eventData = new PointerEventData(this);
            eventData.position = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                m_pressObj = FindHandler<IPointerDownHandler>(eventData);
                if (m_pressObj != null)
                {
                    Handlers<IPointerDownHandler>(m_pressObj).ForEach(handler => handler.OnPointerDown(eventData));
                }
            }
            if (Input.GetMouseButtonUp(0) && m_pressObj != null)
            {
                Handlers<IPointerUpHandler>(m_pressObj).ForEach(handler => handler.OnPointerUp(eventData));
                if (FindHandler<IPointerClickHandler>(eventData) == m_pressObj)
                {
                    Handlers<IPointerClickHandler>(m_pressObj).ForEach(handler => handler.OnPointerClick(eventData));
                }
                m_pressObj = null;
            }
        }
    }
}

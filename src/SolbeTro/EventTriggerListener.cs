/*
 * Get adds the listener only when the object has none, so repeated calls reach the same onClick
 * delegate and handlers can be removed as well as added; a touch then calls every attached handler
 * with the object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolbeTro
{
    /// <summary>
    /// Hands a touch on its object to onClick, with the touched object.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public Action<GameObject> onClick;

        public static EventTriggerListener Get(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }
            return listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
            {
                onClick(this.gameObject);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// The tutorial's highlight: one object, or the items of a list. A touch on what it highlights
    /// raises TouchButtonEvent with the touched object; a new mask replaces the last.
    /// </summary>
    public class HighlightMask : MonoBehaviour
    {
        public event Action<GameObject> TouchButtonEvent;

        public GameObject maskTarget;//the highlighted object, or the list of highlighted items
        private List<GameObject> touchItems = new List<GameObject>();

        public void SetMask(GameObject target, GameObject arrow, GameObject parent, bool isShow, int depth, bool isTouchHide, string page)
        {
            // Only the target itself is highlighted and touchable.
            Highlight(target, new List<GameObject>() { target });
        }

        public void SetMaskPartnerChoose(float alpha, GameObject content, GameObject arrow, GameObject parent, bool isShow, int depth)
        {
            List<GameObject> items = new List<GameObject>();
            // The touch items are the children present now; children added later raise nothing.
            for (int i = 0; i < content.transform.childCount; i++)
            {
                items.Add(content.transform.GetChild(i).gameObject);
            }
            Highlight(content, items);
        }

        private void Highlight(GameObject target, List<GameObject> items)
        {
            // The old items are unhooked first. Otherwise an object in both masks would fire Touch
            // twice, and stale ones would keep firing.
            foreach (GameObject go in touchItems)
            {
                EventTriggerListener.Get(go).onClick -= Touch;
            }
            foreach (GameObject go in items)
            {
                EventTriggerListener.Get(go).onClick += Touch;
            }
            maskTarget = target;
            touchItems = items;
        }

        private void Touch(GameObject go)
        {
            // With no subscriber, a touch does nothing.
            if (TouchButtonEvent != null)
            {
                TouchButtonEvent(go);
            }
        }
    }
}

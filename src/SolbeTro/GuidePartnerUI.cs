/*
 * Panel for the summon guide step. Show toggles it, mirrors its state into GuideControl.IsGuiding
 * and highlights its button. The step advances on the HighlightMask touch event, not the click
 * listener: a touch on the button calls ItemUtil.Add(21001, 1), hides the panel and moves
 * GuideControl to the partner-choose step.
 */
using UnityEngine;

namespace SolbeTro
{
    public class GuidePartnerUI : MonoBehaviour
    {
        private UnityEngine.UI.Button button;

        void Awake()
        {
            button = this.transform.Find("Button").GetComponent<UnityEngine.UI.Button>();
            EventTriggerListener.Get(button.gameObject).onClick += (obj) => TouchButton(obj);
        }

        void OnEnable() 
        {
            // Subscribed in OnEnable and removed in OnDisable, so each showing of the panel gets
            // its touches.
            GuideControl.Instance.scHighlightMask.TouchButtonEvent += TouchEvent;
        }

        void OnDisable()
        {
            GuideControl.Instance.scHighlightMask.TouchButtonEvent -= TouchEvent;
        }

        public void Show(bool isShow)
        {
            this.transform.gameObject.SetActive(isShow);
            GuideControl.Instance.IsGuiding = isShow;
            if (isShow)
            {
                GuideControl.Instance.scHighlightMask.SetMask(button.gameObject, null, GuideControl.Instance.gameObject, true, 1, true, string.Empty);
            }
            else
            {
                StopCoroutine("DoGuideAnimation");
            }
        }

        private void TouchButton(GameObject go)
        {
            if (go == button.gameObject)
            {
                
            }
        }

        private void TouchEvent(GameObject go)
        {
            if (go == button.gameObject)
            {
                ItemUtil.Add(21001, 1);
                
                // The order matters. Show(false) clears IsGuiding, and ShowGuide's partner-choose
                // branch then sets it true again; reversed, the guide would be left not guiding.
                Show(false);
                GuideControl.Instance.ShowGuide(GuideControl.GuideState.PartnerChoose);
            }
        }
    }
}

/*
 * Panel for the new-role guide step. Show toggles the panel, mirrors its state into IsGuiding and
 * highlights the button. A tap sets level 4 as current, calls SetRoleForTest(5, true), hides the
 * panel and starts the level.
 */
using UnityEngine;

namespace SolbeTro
{
    public class GuideNewRoleUI : MonoBehaviour
    {
        private UnityEngine.UI.Button button;

        void Awake()
        {
            button = this.transform.Find("Button").GetComponent<UnityEngine.UI.Button>();
            // Registered once in Awake, so showing the panel again adds no duplicate handler.
            EventTriggerListener.Get(button.gameObject).onClick += (obj) => TouchButton(obj);
        }

        // Use this for initialization
        void Start() {
        }

        public void Show(bool isShow)
        {
            this.transform.gameObject.SetActive(isShow);
            GuideControl.Instance.IsGuiding = isShow;
            if (isShow)
            {
                GuideControl.Instance.scHighlightMask.SetMask(button.gameObject, null, GuideControl.Instance.gameObject, true, 1, true, string.Empty);
            }
        }

        private void TouchButton(GameObject go)
        {
            if (go == button.gameObject)
            {
                Singleton<SelectLevelModel>.Instance.SetCurLevel(4);
                Singleton<RoleModel>.Instance.SetRoleForTest(5, true);

                // Hides first, which clears IsGuiding, before starting the selected level.
                Show(false);
                MonoSingletonBase<ContextMgr>.Instance.SelectLevel.ToGo();
            }
        }
    }
}

/*
 * Panel for the role level-up guide step. Showing it resets and plays a short timed animation of
 * the guide image. Only when the animation ends is the button highlighted and a tap allowed. A tap
 * calls the role context's UpOneFree and hides the panel, which clears GuideControl.IsGuiding.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


namespace SolbeTro
{
    public class GuideRoleLevelUpUI : MonoBehaviour
    {
        /// <summary>
        /// False while the animation plays, and TouchButton ignores taps until then. It turns true
        /// about 2.1 s after showing (0.5 + 0.3 + 1 + 0.3).
        /// </summary>
        public bool canTouch;
        private UnityEngine.UI.Button button;
        private GameObject mask, img, effect;
        private int gemNum = 50;//免费花费

        void Awake()
        {
            button = this.transform.Find("Button").GetComponent<UnityEngine.UI.Button>();

            mask = this.transform.Find("NodeGuide/Mask").gameObject;
            img = this.transform.Find("NodeGuide/Image").gameObject;
            effect = this.transform.Find("NodeGuide/Effect").gameObject;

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
                GuideAnimation();
            }
            else
            {
                StopCoroutine("DoGuideAnimation");
            }
        }

        //提示升级动画
        private void GuideAnimation()
        {
            // Resets the pose on every show so replays start alike. The first relative move of
            // (227, -116) then brings the image from (-227, 116) to the origin.
            img.transform.localPosition = new Vector2(-227, 116);
            img.transform.localScale = new Vector2(0.6f, 0.6f);
            mask.SetActive(false);
            img.SetActive(false);
            effect.SetActive(false);

            canTouch = false;
            StartCoroutine(DoGuideAnimation());
        }
        //提示升级动画
        IEnumerator DoGuideAnimation()
        {
            yield return new WaitForSeconds(0.5f);
            img.SetActive(true);

            // Relative moves: the image grows from 0.6 to 2 while sliding to the centre over 0.3
            // s.
            img.transform.DOBlendableLocalMoveBy(new Vector2(227, -116), 0.3f);
            img.transform.DOScale(new Vector2(2f, 2f), 0.3f);

            yield return new WaitForSeconds(0.3f);
            mask.SetActive(true);
            effect.SetActive(true);

            yield return new WaitForSeconds(1f);
            // Then slides by (30, 245) from the centre and shrinks to zero, ending at (30, 245).
            img.transform.DOBlendableLocalMoveBy(new Vector2(30, 245), 0.3f);
            img.transform.DOScale(new Vector2(0, 0), 0.3f);
            effect.SetActive(false);

            yield return new WaitForSeconds(0.3f);
            mask.SetActive(false);
            // The highlight goes on only after the animation, matching the point where canTouch
            // becomes true.
            GuideControl.Instance.scHighlightMask.SetMask(button.gameObject, null, GuideControl.Instance.gameObject, true, 1, true, string.Empty);

            canTouch = true;
        }

        private void TouchButton(GameObject go)
        {
            if (go == button.gameObject && canTouch)
            {
                //免费升级
                MonoSingletonBase<ContextMgr>.Instance.Role.UpOneFree();

                Show(false);
            }
        }
    }
}

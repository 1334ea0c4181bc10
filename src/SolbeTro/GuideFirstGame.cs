using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// A tutorial step that GuideControl shows.
    /// </summary>
    public abstract class GuideBase : MonoBehaviour
    {
        public abstract void Show(bool isShow);
    }

    /// <summary>
    /// The first game: highlights the select page's ToGo button.
    /// </summary>
    public class GuideFirstGame : GuideBase
    {
        public override void Show(bool isShow)
        {
            if (isShow)
            {
                GameObject toGo = GameObject.Find("Canvas").transform.Find("SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo").gameObject;
                GuideControl.Instance.scHighlightMask.SetMask(toGo, null, GuideControl.Instance.gameObject, true, 1, true, string.Empty);
            }
        }
    }
}

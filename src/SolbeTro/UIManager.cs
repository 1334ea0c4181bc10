using UnityEngine;

namespace SolbeTro
{
    public class UIManager : MonoSingletonBase<UIManager>
    {
        /// <summary>
        /// Shows Canvas/name, hides the page shown before and records the page on the UI context.
        /// </summary>
        public void SetPage(string name)
        {
            UIContext ui = MonoSingletonBase<ContextMgr>.Instance.UI;
            Transform canvas = GameObject.Find("Canvas").transform;
            if (string.IsNullOrEmpty(ui.Page) == false)
            {
                canvas.Find(ui.Page).gameObject.SetActive(false);
            }
            canvas.Find(name).gameObject.SetActive(true);
            ui.Page = name;
        }
    }
}

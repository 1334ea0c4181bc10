/*
 * Registers builders for the Loading and UI scenes, each of which builds the scene's objects under
 * a new Canvas and adds the components that the game scripts find by path. Make is the shared
 * helper. It walks a slash-separated path, reuses children that already exist and creates only the
 * missing ones, so repeated calls extend one tree. BuildUI binds button clicks to UIManager and
 * ContextMgr, hides the pages, and adds the guide panels before it shows the first page.
 */
using SolbeTro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's builders of each scene's objects, as the scenes hold them in the editor; RunScene has
/// none here, so it loads empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A load looks its builder up by scene name in Host.Scenes, so this must run before either
    /// scene is loaded.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["Loading"] = BuildLoading;
        Host.Scenes["UI"] = BuildUI;
    }

    /// <summary>
    /// Makes the objects along path under parent, or takes those already there.
    /// </summary>
    public static GameObject Make(Transform parent, string path)
    {
        foreach (string name in path.Split('/'))
        {
            Transform child = parent.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(parent);
            }
            parent = child;
        }
        return parent.gameObject;
    }

    public static void BuildLoading()
    {
        Transform canvas = new GameObject("Canvas").transform;
        Make(canvas, "LoadingPanel/Slider").AddComponent<Slider>();
        Make(canvas, "LoadingPanel/Slider/Text").AddComponent<Text>();
        GameObject handle = Make(canvas, "LoadingPanel/Slider/HandleSlideArea/Handle/dxm_MX");
        // The frames that AnimatorManager shows one at a time: Frame0 through Frame3.
        for (int i = 0; i < 4; i++)
        {
            Make(handle.transform, "Frame" + i);
        }
        handle.AddComponent<AnimatorManager>();
        Make(canvas, "Image");
        canvas.gameObject.AddComponent<LoadingUIControl>();
    }

    public static void BuildUI()
    {
        Transform canvas = new GameObject("Canvas").transform;
        // The buttons' bindings, as the scene sets them.
        EventTriggerListener.Get(Make(canvas, "MainUI/Main/RightPanel/btngo")).onClick += go => MonoSingletonBase<UIManager>.Instance.SetPage("SelectLevelUI");
        EventTriggerListener.Get(Make(canvas, "SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo")).onClick += go => MonoSingletonBase<ContextMgr>.Instance.SelectLevel.ToGo();
        EventTriggerListener.Get(Make(canvas, "PartnerUI/Partner/TopPanel/CloseBtn")).onClick += go => MonoSingletonBase<UIManager>.Instance.SetPage("SelectLevelUI");
        GameObject partnerList = Make(canvas, "PartnerUI/Partner/List");
        for (int i = 0; i < 3; i++)
        {
            Make(partnerList.transform, "Partner" + i);
        }
        // SetPage hides only the page recorded on the UI context, so without this every page would
        // stay active.
        foreach (string page in new string[] { "MainUI", "SelectLevelUI", "PartnerUI" })
        {
            canvas.Find(page).gameObject.SetActive(false);
        }
        Panel<GuideRoleLevelUpUI>(canvas, "Guide/RoleUI", "NodeGuide/Mask", "NodeGuide/Image", "NodeGuide/Effect");
        Panel<GuidePartnerUI>(canvas, "Guide/PartnerUI");
        Panel<GuideNewRoleUI>(canvas, "Guide/NewRoleUI");
        // Guide exists here only because the Panel calls above created it.
        GuideControl guide = canvas.Find("Guide").gameObject.AddComponent<GuideControl>();
        guide.partnerContent = partnerList;
        // This is last, so every page it may find by name is already built.
        MonoSingletonBase<UIManager>.Instance.SetPage("MainUI");
    }

    // A hidden guide panel with its Button and the other children it looks up.
    private static void Panel<T>(Transform canvas, string path, params string[] children) where T : MonoBehaviour, new()
    {
        GameObject panel = Make(canvas, path);
        panel.SetActive(false);
        Make(panel.transform, "Button").AddComponent<Button>();
        foreach (string child in children)
        {
            Make(panel.transform, child);
        }
        panel.AddComponent<T>();
    }
}

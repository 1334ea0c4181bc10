using CustomET;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine.SceneManagement;

namespace SolbeTro
{
    /// <summary>
    /// Holds the screens' data contexts for the whole session.
    /// </summary>
    public class ContextMgr : MonoSingletonBase<ContextMgr>
    {
        public UIContext UI = new UIContext();
        public SelectLevelContext SelectLevel = new SelectLevelContext();
        public RoleContext Role = new RoleContext();
    }

    public class UIContext : Context
    {
        public string Page;
    }

    public class SelectLevelContext : Context
    {
        /// <summary>
        /// Play: the bookkeeping, then the Loading scene on into RunScene.
        /// </summary>
        public void ToGo()
        {
            IntoGameUtil.DealWithIntoGame();
            GlobalVarMgr.loadingSceneType = LoadingType.type_runScene;
            SceneManager.LoadScene("Loading");
        }
    }

    public class RoleContext : Context
    {
        /// <summary>
        /// Raises the selected role's level by one, for free.
        /// </summary>
        public void UpOneFree()
        {
            int id = ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("CurRole"));
            int level = ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetPublicInfoDict("RoleLevel")[id]);
            Singleton<DBMgr>.Instance.SavePublicInfo("RoleLevel", id, (level + 1).ToString());
        }
    }
}

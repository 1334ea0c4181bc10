namespace SolbeTro
{
    public enum LoadingType { type_runScene, type_UIScene }

    public enum FightType { common, findGem }

    /// <summary>
    /// Values kept for the whole session.
    /// </summary>
    public class GlobalVarMgr
    {
        public static LoadingType loadingSceneType = LoadingType.type_UIScene;
        public static bool FirstEnter = true;
        public static FightType CurFightType = FightType.common;
    }
}

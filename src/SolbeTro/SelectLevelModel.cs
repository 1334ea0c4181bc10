/*
 * Reads a level's pass flag and type from the save data and stores the current level.
 */
using CustomET;

namespace SolbeTro
{
    public class SelectLevelModel
    {
        public bool IsPassLevel(int level)
        {
            // A level with no stored row throws KeyNotFoundException.
            return ExtensionTool.ToBool(Singleton<DBMgr>.Instance.GetPublicInfoDict("LevelPass")[level]);
        }

        public int GetLevelType(int level)
        {
            return ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetPublicInfoDict("LevelType")[level]);
        }

        public void SetCurLevel(int level)
        {
            Singleton<DBMgr>.Instance.SaveGameInfo("CurLevel", level.ToString());
        }
    }
}

using CustomET;

namespace SolbeTro
{
    public class ItemUtil
    {
        /// <summary>
        /// Adds count to the stored number of that item.
        /// </summary>
        public static void Add(int id, int count)
        {
            string have;
            Singleton<DBMgr>.Instance.GetPublicInfoDict("Item").TryGetValue(id, out have);
            Singleton<DBMgr>.Instance.SavePublicInfo("Item", id, (ExtensionTool.ToInt(have) + count).ToString());
        }
    }
}

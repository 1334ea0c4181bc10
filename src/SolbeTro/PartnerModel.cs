/*
 * Counts the rows stored under Partner in the save data.
 */
using CustomET;

namespace SolbeTro
{
    public class PartnerModel
    {
        public int GetPartnerCount()
        {
            return Singleton<DBMgr>.Instance.GetPublicInfoDict("Partner").Count;
        }
    }
}

/*
 * Builds role records afresh from the save data each time RoleList is read, and writes the chosen
 * role's id as CurRole.
 */
using System.Collections.Generic;
using CustomET;

namespace SolbeTro
{
    /// <summary>
    /// The roles, kept in the save data.
    /// </summary>
    public class RoleModel
    {
        public class Role
        {
            public int Id;
            public int Level;
            public bool IsUsable;//owned or on trial
            public string Bonus;//gem or exp
        }

        public List<Role> RoleList
        {
            get
            {
                DBMgr db = Singleton<DBMgr>.Instance;
                Dictionary<int, string> ownDic = db.GetPublicInfoDict("RoleOwned");
                Dictionary<int, string> trialDic = db.GetPublicInfoDict("RoleTrial");
                Dictionary<int, string> bonusDic = db.GetPublicInfoDict("RoleBonus");
                List<Role> list = new List<Role>();
                // Only ids in RoleLevel become roles, in ascending id order.
                foreach (KeyValuePair<int, string> pair in db.GetPublicInfoDict("RoleLevel"))
                {
                    Role role = new Role();
                    role.Id = pair.Key;
                    role.Level = ExtensionTool.ToInt(pair.Value);
                    // Each id must also be in RoleOwned and RoleBonus, else the indexer throws;
                    // RoleTrial is read only when the role is not owned, so an owned role needs no
                    // trial row.
                    role.IsUsable = ExtensionTool.ToBool(ownDic[pair.Key]) || ExtensionTool.ToBool(trialDic[pair.Key]);
                    role.Bonus = bonusDic[pair.Key];
                    list.Add(role);
                }
                return list;
            }
        }

        /// <summary>
        /// Selects a usable gem role, else a usable exp role.
        /// </summary>
        public void SelectUsableRole()
        {
            List<Role> roles = RoleList;
            // Find returns the first match, so the lowest usable id wins.
            Role role = roles.Find(r => r.IsUsable && r.Bonus == "gem");
            if (role == null)
            {
                role = roles.Find(r => r.IsUsable && r.Bonus == "exp");
            }
            // With no usable role, CurRole is left as it was.
            if (role != null)
            {
                Singleton<DBMgr>.Instance.SaveGameInfo("CurRole", role.Id.ToString());
            }
        }

        public void SetRoleForTest(int id, bool isTrial)
        {
            // bool.ToString writes True or False, which ToBool reads back.
            Singleton<DBMgr>.Instance.SavePublicInfo("RoleTrial", id, isTrial.ToString());
        }
    }
}

/*
 * Bookkeeping run each time a game is entered. It picks a usable role, then updates the stored
 * open-prop states and the find-gem entry counter according to GlobalVarMgr.CurFightType. All
 * state lives in DBMgr's public info dictionaries and game info keys; the class holds none.
 */
using UnityEngine;
using System.Collections.Generic;
using CustomET;

namespace SolbeTro
{
    public class IntoGameUtil
    {
        /// <summary>
        /// 处理每次进入游戏时要干些啥
        /// </summary>
        public static void DealWithIntoGame()
        {
            Singleton<RoleModel>.Instance.SelectUsableRole();//选默认角色，有宝石选宝石，没宝石选经验

            DealWithOpenProps();
            DealWithIntoWuJin();
            DealWithIntoChuangGuan();
            DealWithIntoFindGem();
        }

        /// <summary>
        /// 每次进入游戏时，处理初级道具的状态
        /// </summary>
        private static void DealWithOpenProps()
        {
            if (GlobalVarMgr.CurFightType != FightType.common)//无尽模式，挑战模式，寻宝模式
            {
                Dictionary<int, string> countDic = Singleton<DBMgr>.Instance.GetPublicInfoDict("OpenPropCount");
                Dictionary<int, string> selectDic = Singleton<DBMgr>.Instance.GetPublicInfoDict("OpenPropUISelectedState");
                Dictionary<int, string> useDic = Singleton<DBMgr>.Instance.GetPublicInfoDict("OpenPropGameUsingState");
                // Loops over the using-state keys; the selected and count dictionaries must hold
                // the same keys, or their indexers throw. Example: count 3, selected, not in use,
                // so the count is saved as 2 and the prop is marked in use. With count 0, or when
                // not selected, a prop in use is switched off.
                foreach (int key in useDic.Keys)
                {
                    bool use = ExtensionTool.ToBool(useDic[key]);
                    bool select = ExtensionTool.ToBool(selectDic[key]);
                    int count = ExtensionTool.ToInt(countDic[key]);

                    if (count > 0 && select == true)
                    {
                        // Consumes one prop per selected key on each entry into a non-common mode.
                        Singleton<DBMgr>.Instance.SavePublicInfo("OpenPropCount", key, (count - 1).ToString());
                        if (use == false)
                        {
                            Singleton<DBMgr>.Instance.SavePublicInfo("OpenPropGameUsingState", key, "true");
                        }
                    }
                    else
                    {
                        if (use == true)
                        {
                            Singleton<DBMgr>.Instance.SavePublicInfo("OpenPropGameUsingState", key, "false");
                        }
                    }
                }
            }
            else
            {
                // In the common fight type every prop in use is switched off and counts are left
                // unchanged.
                Dictionary<int, string> useDic = Singleton<DBMgr>.Instance.GetPublicInfoDict("OpenPropGameUsingState");
                foreach (int key in useDic.Keys)
                {
                    bool use = ExtensionTool.ToBool(useDic[key]);
                    if (use == true)
                    {
                        Singleton<DBMgr>.Instance.SavePublicInfo("OpenPropGameUsingState", key, "false");
                    }
                }
            }
        }

        private static void DealWithIntoChuangGuan()
        {
        }

        private static void DealWithIntoWuJin()
        {
        }

        private static void DealWithIntoFindGem()
        {
            if (GlobalVarMgr.CurFightType == FightType.findGem)
            {
                // Counts entries into find-gem mode; a stored 4 becomes 5.
                int count = ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("FindGemCurCount"));
                Singleton<DBMgr>.Instance.SaveGameInfo("FindGemCurCount", (count + 1).ToString());
            }
        }
    }
}

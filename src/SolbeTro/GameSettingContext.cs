/*
 * Data-bind context for the settings screen that passes its more-games and exit actions to the
 * Android interface singleton.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    /// <summary>
    /// 游戏设置界面的上下文
    /// </summary>
    public class GameSettingContext : Context
    {
        public void MoreGame()
        {
            AndroidIFConnecter.Instance.MoreGame();
        }

        public void Exit()
        {

			AndroidIFConnecter.Instance.ExitGame();
        }
    }
}

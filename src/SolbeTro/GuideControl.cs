/*
 * Runs the new-player guide as a per-frame check. While the guide is unfinished, no step is active
 * and CanGuide allows it, Update calls Show, which picks a step from the current UI page and which
 * levels are passed. A step either highlights a button through HighlightMask or opens one of the
 * three guide panels, and sets IsGuiding so Update stops re-triggering. Touches come back through
 * TouchButtonEvent into TouchEvent, which clears IsGuiding so the next frame can choose the
 * following step. Completion is stored under the IsGuideOver game info key.
 */
using UnityEngine;
using UnityEngine.UI;
using CustomET;

namespace SolbeTro
{
    public class GuideControl : MonoBehaviour 
    {
        public static GuideControl Instance;

        /// <summary>
        /// Cached copy of the stored flag, loaded in Start and after the final step. When true,
        /// Update does nothing for the rest of the session.
        /// </summary>
        private bool isGuideOver;
        private bool isGuiding;//是否正处在引导中

        private GuideRoleLevelUpUI scGuideRoleLevelUpUI;
        private GuidePartnerUI scGuidePartnerUI;
        private GuideNewRoleUI scGuideNewRoleUI;

        /// <summary>
        /// Public so the guide panels can reach it through Instance. Awake adds the component if
        /// the object lacks one.
        /// </summary>
        public HighlightMask scHighlightMask;
        private GuideBase scGuide;

        /// <summary>
        /// SelectLogic never picks PartnerChoose. It is entered only when GuidePartnerUI calls
        /// ShowGuide.
        /// </summary>
        public enum GuideState { Null, FirstGame, RoleLevelUp, Partner, PartnerChoose, NewRole }
        /// <summary>
        /// Set only by ShowGuide, so steps that call SetMask directly leave the previous value in
        /// place. TouchEvent uses it to recognise partner-choose touches.
        /// </summary>
        private GuideState nowGuide;

        private GameObject mainUIButton, selectUIButon;//当前要提示的按钮
        /// <summary>
        /// Public and not assigned here. Its first child is the object TouchEvent treats as the
        /// chosen item.
        /// </summary>
        public GameObject partnerContent;//召唤页面的道具
        private GameObject partnerBackButton;//召唤页面的返回

        private void Awake()
        {
            Instance = this;

            // Every path below must exist under the Canvas object, or the .gameObject or
            // GetComponent access fails during Awake.
            GameObject parent = GameObject.Find("Canvas");
            mainUIButton = parent.transform.Find("MainUI/Main/RightPanel/btngo").gameObject;
            selectUIButon = parent.transform.Find("SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo").gameObject;

            scGuideRoleLevelUpUI = parent.transform.Find("Guide/RoleUI").GetComponent<GuideRoleLevelUpUI>();
            scGuidePartnerUI = parent.transform.Find("Guide/PartnerUI").GetComponent<GuidePartnerUI>();
            scGuideNewRoleUI = parent.transform.Find("Guide/NewRoleUI").GetComponent<GuideNewRoleUI>();

            scHighlightMask = this.transform.gameObject.GetComponent<HighlightMask>();
            if (scHighlightMask == null)
            {
                scHighlightMask = this.transform.gameObject.AddComponent<HighlightMask>();
            }
        }

        void Start()
        {
            // A stored value of 0 means not finished; any other number counts as finished.
            IsGuideOver = ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("IsGuideOver")) == 0 ? false : true;
        }

        void OnEnable()
        {
            // Subscribed in OnEnable and removed in OnDisable, so touches reach TouchEvent after a
            // disable and re-enable.
            scHighlightMask.TouchButtonEvent += TouchEvent;
        }

        void OnDisable()
        {
            scHighlightMask.TouchButtonEvent -= TouchEvent;
        }

        // Update is called once per frame
        void Update() 
        {
            // Skips the frame while the guide is finished, while a step is waiting for a touch, or
            // while CanGuide says guiding is not allowed.
            if (IsGuideOver == true || IsGuiding == true || SingletonMonoBehaviour<CanGuide>.Instance.canGuide == false)
            {
                return;
            }
            this.Show(true);
        }

        /// <summary>
        /// 是否正在GuideMask提示中
        /// </summary>
        public bool IsGuiding
        {
            get { return isGuiding; }
            set { isGuiding = value; }
        }

        /// <summary>
        /// 是否引导结束，主要是为了区分FirstGame中的状态
        /// </summary>
        public bool IsGuideOver
        {
            get { return isGuideOver; }
            set { isGuideOver = value; }
        }

        /// <summary>
        /// 是否已完成所有引导，主要用于其他界面读取
        /// </summary>
        /// <returns></returns>
        public bool GetIsGuideOver()
        {
            // Reads the stored value on every call instead of the cached field, so it reflects a
            // save made earlier in the same frame.
            int isOver = ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("IsGuideOver"));
            if (isOver == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 开始新手引导
        /// </summary>
        public void Show(bool isShow)
        {
            if (isShow)
            {
                // Only these two pages trigger a step. On any other page IsGuiding stays false,
                // and the check repeats next frame.
                if (MonoSingletonBase<ContextMgr>.Instance.UI.Page == "MainUI")//主界面
                {
                    MainLogic();
                }
                else if (MonoSingletonBase<ContextMgr>.Instance.UI.Page == "SelectLevelUI")//选择关卡界面
                {
                    SelectLogic();
                }
                
            }
        }

        //主界面，新手引导逻辑
        private void MainLogic()
        {
            // On the main page the go button stays highlighted until level 2 is passed.
            if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(2))//第二章
            {
                scHighlightMask.SetMask(mainUIButton, null, this.transform.gameObject, true, 1, true, string.Empty);
                IsGuiding = true;
            }
        }

        //选择关卡界面，新手引导逻辑
        private void SelectLogic()
        {
            // The first unpassed level among 1 to 4 decides the step. For example, with level 1
            // passed, level 2 not passed and some role above level 1, the ToGo button is
            // highlighted.
            if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(1))//第一场游戏
            {
                ShowGuide(GuideState.FirstGame);
                IsGuiding = true;
            }
            else if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(2))//第二章
            {
                // Scans every role for one above level 1. Finding one means the level-up step is
                // already done.
                bool noRoleLeveledUp = true;
                for (int i = 0; i < Singleton<RoleModel>.Instance.RoleList.Count; i++)
                {
                    if (Singleton<RoleModel>.Instance.RoleList[i].Level > 1)
                    {
                        noRoleLeveledUp = false;
                        break;
                    }
                }
                if (noRoleLeveledUp == true)//还没有角色升过级
                {
                    // IsGuiding is set by the panel's own Show, not here.
                    ShowGuide(GuideState.RoleLevelUp);
                }
                else//去第二章玩
                {
                    scHighlightMask.SetMask(selectUIButon, null, this.transform.gameObject, true, 1, true, string.Empty);
                    IsGuiding = true;
                }
            }
            else if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(3))//第三章
            {
                // Without any partner, the summon step is shown. Otherwise the ToGo button is
                // highlighted, with false and the current page name passed where other calls pass
                // true and an empty string.
                if (Singleton<PartnerModel>.Instance.GetPartnerCount() <= 0)
                {
                    ShowGuide(GuideState.Partner);
                }
                else
                {
                    scHighlightMask.SetMask(selectUIButon, null, this.transform.gameObject, true, 1, false, MonoSingletonBase<ContextMgr>.Instance.UI.Page);
                    IsGuiding = true;
                }
            }
            else if (!Singleton<SelectLevelModel>.Instance.IsPassLevel(4))//第四章
            {
                scHighlightMask.SetMask(selectUIButon, null, this.transform.gameObject, true, 1, true, string.Empty);
                IsGuiding = true;
            }
            else if (Singleton<SelectLevelModel>.Instance.IsPassLevel(4))//过了第四章
            {
                // While level 4's type value is below 3, the role at index 4 decides: under level
                // 5 opens the new-role panel, otherwise level 4 becomes current and ToGo is
                // highlighted. This branch needs at least five roles in RoleList.
                if (Singleton<SelectLevelModel>.Instance.GetLevelType(4) < 3)
                {
                    if (Singleton<RoleModel>.Instance.RoleList[4].Level < 5)
                    {
                        ShowGuide(GuideState.NewRole);
                    }
                    else
                    {
                        Singleton<SelectLevelModel>.Instance.SetCurLevel(4);
                        scHighlightMask.SetMask(selectUIButon, null, this.transform.gameObject, true, 1, true, string.Empty);
                        IsGuiding = true;
                    }
                }
                else
                {
                    // This final branch saves the guide as finished and reloads the flag, so
                    // Update stops for good.
                    Singleton<DBMgr>.Instance.SaveGameInfo("IsGuideOver", "1");
                    IsGuideOver = ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("IsGuideOver")) == 0 ? false : true;
                }
            }
        }

        //显示相应的提示
        public void ShowGuide(GuideState guideState)
        {
            // Recorded before the switch so TouchEvent sees the new step as soon as its mask is
            // up.
            nowGuide = guideState;
            switch (guideState)
            {
                case GuideState.FirstGame://刚进入游戏，第一场游戏
                    // Reuses the GuideFirstGame component if present, else adds it. IsGuiding is
                    // set by SelectLogic after this call.
                    scGuide = this.transform.gameObject.GetComponent<GuideFirstGame>();
                    if (scGuide == null)
                    {
                        scGuide = this.transform.gameObject.AddComponent<GuideFirstGame>();
                    }
                    scGuide.Show(true);
                    break;
                case GuideState.RoleLevelUp://提示升级
                    scGuideRoleLevelUpUI.Show(true);
                    IsGuiding = true;
                    break;
                case GuideState.Partner://提示召唤
                    scGuidePartnerUI.Show(true);
                    IsGuiding = true;
                    break;
                case GuideState.PartnerChoose://进入召唤界面
                    // Switches to the partner page first, then finds its close button under the
                    // Canvas. TouchEvent later highlights that button.
                    MonoSingletonBase<UIManager>.Instance.SetPage("PartnerUI");
                    GameObject parent = GameObject.Find("Canvas");
                    GameObject goPartner = parent.transform.Find("PartnerUI").gameObject;
                    GameObject goPartner2 = goPartner.transform.Find("Partner").gameObject;
                    GameObject goTop = goPartner2.transform.Find("TopPanel").gameObject;

                    partnerBackButton = goTop.transform.Find("CloseBtn").gameObject;

                    scHighlightMask.SetMaskPartnerChoose(0.8f, partnerContent, null, this.transform.gameObject, true, 1);
                    IsGuiding = true;
                    break;
                case GuideState.NewRole://提示开启新角色
                    scGuideNewRoleUI.Show(true);
                    IsGuiding = true;
                    break;
            }
        }

        /// <summary>
        /// Handles touches on highlighted objects. Touching the main or select button ends the
        /// current step.
        /// </summary>
        private void TouchEvent(GameObject go)
        {
            if (go == mainUIButton)
            {
                IsGuiding = false;
            }
            else if (go == selectUIButon)
            {
                IsGuiding = false;
            }
            else if (nowGuide == GuideState.PartnerChoose)
            {
                // In the partner-choose step, touching the first child of partnerContent moves the
                // highlight to the close button. Touching the close button ends the step.
                if (go == partnerContent.transform.GetChild(0).gameObject)//选择道具
                {
                    scHighlightMask.SetMask(partnerBackButton, null, this.transform.gameObject, true, 1, true, string.Empty);
                }
                else if (go == partnerBackButton)//退出选择界面
                {
                    IsGuiding = false;
                }
            }
        }

    }
}

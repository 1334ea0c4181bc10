/*
 * These xUnit tests drive the game's scenes through Host, which opens a scene, advances frames and
 * clicks objects that Program finds by path. They then check the scene name, the playing music,
 * the saved data and the path the guide is highlighting. The constructor runs before every test
 * and gives it a fresh start: it deletes the save file, points the data folder at a temp
 * directory, resets the global flags to UI loading in common fight mode, clears the pay-init flags
 * and registers the scenes. Parallel runs are turned off because every test shares the static
 * singletons and the one save file.
 */
using System;
using System.IO;
using CustomET;
using SolbeTro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Path of the go button on the level select page, which the later guide steps are expected to
    /// highlight.
    /// </summary>
    private const string ToGo = "Canvas/SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo";
    /// <summary>
    /// Fetched once and kept static, so every test reads and writes through the same singleton.
    /// </summary>
    private static DBMgr db = Singleton<DBMgr>.Instance;

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// </summary>
    public JobTests()
    {
        Environment.SetEnvironmentVariable("SOLBETRO_DATA", Path.Combine(Path.GetTempPath(), "solbetro-tests"));
        // Removes the save file so no test sees levels or items written by an earlier test.
        File.Delete(Path.Combine(Application.persistentDataPath, "save.db"));
        GlobalVarMgr.loadingSceneType = LoadingType.type_UIScene;
        GlobalVarMgr.FirstEnter = false;
        GlobalVarMgr.CurFightType = FightType.common;
        PayBuildPayManage.Instance.isIniting = false;
        PayBuildPayManage.Instance.isInitCallBacked = false;
        Scenes.Register();
    }

    /// <summary>
    /// Turns seconds into frames by dividing by Host.FrameTime, rounding partial frames up. With a
    /// frame time of 0.1, Wait(0.05f) gives 0.5 and runs one frame. Wait(0) runs none.
    /// </summary>
    private static void Wait(float seconds)
    {
        for (int i = 0; i < seconds / Host.FrameTime; i++)
        {
            Host.Frame();
        }
    }

    /// <summary>
    /// Marks levels 1 through levels as passed. Zero or a negative count writes nothing, and higher
    /// levels are left as they were.
    /// </summary>
    private static void Pass(int levels)
    {
        for (int i = 1; i <= levels; i++)
        {
            db.SavePublicInfo("LevelPass", i, "true");
        }
    }

    // Opens the UI scene on that page and runs its first frame.
    private static void OpenUI(string page)
    {
        Host.Open("UI");
        MonoSingletonBase<UIManager>.Instance.SetPage(page);
        Host.Frame();
    }

    /// <summary>
    /// Returns the path of the object under the guide mask. Tests expect "-" when nothing is
    /// highlighted.
    /// </summary>
    private static string Highlight()
    {
        return Program.Path(GuideControl.Instance.scHighlightMask.maskTarget);
    }

    private static void Click(string path)
    {
        Host.Click(Program.Find(path));
    }

    [Fact]
    public void LoadingShowsLogoOnFirstLoadFillsBarAndOpensUIWithItsMusic()
    {
        // The constructor cleared this flag, so the logo appears only because this test sets it
        // again.
        GlobalVarMgr.FirstEnter = true;
        Host.Open("Loading");
        Text text = Program.Find("Canvas/LoadingPanel/Slider/Text").GetComponent<Text>();
        GameObject logo = Program.Find("Canvas/Image");
        Host.Frame();
        Assert.True(logo.activeSelf);
        // The logo is gone after three seconds. Two seconds later the bar reads 100% and the UI
        // scene is open.
        Wait(3);
        Assert.False(logo.activeSelf);
        Wait(2);
        Assert.Equal("100%", text.text);
        Assert.Equal("UI", Host.SceneName);
        Assert.Equal("MainUI", MonoSingletonBase<ContextMgr>.Instance.UI.Page);
        Assert.Equal("BG_UI", Program.Music());
    }

    [Theory]
    [InlineData(LoadingType.type_runScene, "BG_Game")]
    [InlineData((LoadingType)7, "-")]
    public void LoadingGoesToRunSceneForItsTypeOrAnUnknownOne(LoadingType type, string music)
    {
        // BG_UI is started first, so the check can tell whether loading changed or stopped the
        // music.
        MonoSingletonBase<AudioManger>.Instance.PlayMusic(AudioManger.MusicName.BG_UI);
        GlobalVarMgr.loadingSceneType = type;
        Host.Open("Loading");
        Host.Frame();
        Assert.False(Program.Find("Canvas/Image").activeSelf);
        Wait(2);
        Assert.Equal("RunScene", Host.SceneName);
        Assert.Equal(music, Program.Music());
    }

    [Fact]
    public void LoadingWaitsForThePayCallbackAtMostTwoSecondsAfterAwake()
    {
        // With isIniting set, loading holds. The callback arrives at 1.9 seconds and the UI opens
        // within a further 0.05 seconds.
        PayBuildPayManage.Instance.isIniting = true;
        Host.Open("Loading");
        Wait(1.9f);
        Assert.Equal("Loading", Host.SceneName);
        PayBuildPayManage.Instance.isInitCallBacked = true;
        Wait(0.05f);
        Assert.Equal("UI", Host.SceneName);

        // The first half left the callback flag set, so it is cleared before the wait is tested
        // without any callback.
        PayBuildPayManage.Instance.isInitCallBacked = false;
        PayBuildPayManage.Instance.isIniting = true;
        Host.Open("Loading");
        Wait(1.9f);
        Assert.Equal("Loading", Host.SceneName);
        // With no callback, the switch comes a little after two seconds, and isIniting is cleared.
        Wait(0.2f);
        Assert.Equal("UI", Host.SceneName);
        Assert.False(PayBuildPayManage.Instance.isIniting);
    }

    [Fact]
    public void IntoGameClearsInUseFlagsInCommonModeElseSpendsSelectedPropsAndCountsFindGem()
    {
        // Prop 1 is selected, holds 2 and is in use. Prop 2 is selected but has no count. In
        // common mode the counts stay, the in-use flag is cleared, FindGem stays at 4 and CurRole
        // drops to 1.
        db.SavePublicInfo("OpenPropUISelectedState", 1, "true");
        db.SavePublicInfo("OpenPropCount", 1, "2");
        db.SavePublicInfo("OpenPropGameUsingState", 1, "true");
        db.SavePublicInfo("OpenPropUISelectedState", 2, "true");
        db.SaveGameInfo("FindGemCurCount", "4");
        db.SaveGameInfo("CurRole", "3");
        IntoGameUtil.DealWithIntoGame();
        Assert.Equal("2", db.GetPublicInfoDict("OpenPropCount")[1]);
        Assert.Equal("false", db.GetPublicInfoDict("OpenPropGameUsingState")[1]);
        Assert.Equal("4", db.GetGameInfo("FindGemCurCount"));
        Assert.Equal("1", db.GetGameInfo("CurRole"));

        db.SavePublicInfo("OpenPropGameUsingState", 2, "true");
        // In findGem mode prop 1 goes from 2 to 1 and stays in use. Prop 2 ends at 0 and not in
        // use. FindGem rises from 4 to 5, and CurRole takes role 2 from RoleModel.
        Singleton<RoleModel>.Instance.SetRoleForTest(2, true);
        GlobalVarMgr.CurFightType = FightType.findGem;
        IntoGameUtil.DealWithIntoGame();
        Assert.Equal("1", db.GetPublicInfoDict("OpenPropCount")[1]);
        Assert.Equal("true", db.GetPublicInfoDict("OpenPropGameUsingState")[1]);
        Assert.Equal("0", db.GetPublicInfoDict("OpenPropCount")[2]);
        Assert.Equal("false", db.GetPublicInfoDict("OpenPropGameUsingState")[2]);
        Assert.Equal("5", db.GetGameInfo("FindGemCurCount"));
        Assert.Equal("2", db.GetGameInfo("CurRole"));
    }

    [Fact]
    public void MainUIHighlightsGoUntilLevelTwoIsPassedAndATouchEndsTheHint()
    {
        OpenUI("MainUI");
        Assert.Equal("Canvas/MainUI/Main/RightPanel/btngo", Highlight());
        GuideControl.Instance.gameObject.SetActive(false);
        GuideControl.Instance.gameObject.SetActive(true);
        // Touching the highlighted go button ends the guide.
        Click("Canvas/MainUI/Main/RightPanel/btngo");
        Assert.False(GuideControl.Instance.IsGuiding);

        // Once levels 1 and 2 are passed, the main page highlights nothing.
        Pass(2);
        OpenUI("MainUI");
        Assert.Equal("-", Highlight());
    }

    [Fact]
    public void SelectPageShowsTheFirstGameHintUnlessCanGuideForbids()
    {
        Host.Open("UI");
        // canGuide is set off before the page opens, so the page shows no hint. Reopening through
        // OpenUI shows the hint and adds GuideFirstGame.
        SingletonMonoBehaviour<CanGuide>.Instance.canGuide = false;
        MonoSingletonBase<UIManager>.Instance.SetPage("SelectLevelUI");
        Host.Frame();
        Assert.Equal("-", Highlight());

        OpenUI("SelectLevelUI");
        Assert.Equal(ToGo, Highlight());
        Assert.NotNull(GuideControl.Instance.GetComponent<GuideFirstGame>());
    }

    [Fact]
    public void LaterChaptersHighlightToGo()
    {
        // With these role and partner entries seeded, each pass count from 1 to 4 still highlights
        // ToGo, and CurLevel ends at 4.
        db.SavePublicInfo("RoleLevel", 1, "2");
        db.SavePublicInfo("Partner", 1, "1");
        db.SavePublicInfo("RoleLevel", 5, "5");
        for (int passed = 1; passed <= 4; passed++)
        {
            Pass(passed);
            OpenUI("SelectLevelUI");
            Assert.Equal(ToGo, Highlight());
        }
        Assert.Equal("4", db.GetGameInfo("CurLevel"));
    }

    [Fact]
    public void TutorialEndsAfterLevelFourOfTypeThreeOrMore()
    {
        Pass(4);
        db.SavePublicInfo("LevelType", 4, "3");
        // A value other than "true" is stored here. The guide counts as over only after the select
        // page checks level 4 and its type of 3.
        db.SaveGameInfo("IsGuideOver", "x");
        Host.Open("UI");
        Assert.False(GuideControl.Instance.GetIsGuideOver());
        MonoSingletonBase<UIManager>.Instance.SetPage("SelectLevelUI");
        Host.Frame();
        Assert.True(GuideControl.Instance.IsGuideOver);
        Assert.True(GuideControl.Instance.GetIsGuideOver());
        Assert.Equal("-", Highlight());
    }

    [Fact]
    public void RoleLevelUpGuideIgnoresEarlyTapsThenUpgradesOnceForFree()
    {
        // One passed level brings up the role panel. A tap before 2.2 seconds leaves the role at
        // level 1. Later taps raise it once, to 2, and close the panel.
        Pass(1);
        OpenUI("SelectLevelUI");
        GameObject panel = Program.Find("Canvas/Guide/RoleUI");
        Assert.True(panel.activeSelf);
        Click("Canvas/Guide/RoleUI/Button");
        Wait(2.2f);
        Assert.Equal("1", db.GetPublicInfoDict("RoleLevel")[1]);
        Click("Canvas/Guide/RoleUI/Button");
        Click("Canvas/Guide/RoleUI/Button");
        Assert.Equal("2", db.GetPublicInfoDict("RoleLevel")[1]);
        Assert.False(panel.activeSelf);
        Host.Frame();
        Assert.Equal(ToGo, Highlight());
    }

    [Fact]
    public void PartnerGuideGrantsTheItemLeadsThroughTheListAndWorksAgain()
    {
        Pass(2);
        OpenUI("SelectLevelUI");
        // The partner guide runs twice. Each round adds one of item 21001 and leads through the
        // list and the close button.
        for (int shown = 1; shown <= 2; shown++)
        {
            Assert.Equal("Canvas/Guide/PartnerUI/Button", Highlight());
            Click("Canvas/Guide/PartnerUI/Button");
            Assert.Equal(shown.ToString(), db.GetPublicInfoDict("Item")[21001]);
            Assert.Equal("PartnerUI", MonoSingletonBase<ContextMgr>.Instance.UI.Page);
            Assert.Equal("Canvas/PartnerUI/Partner/List", Highlight());
            Click("Canvas/PartnerUI/Partner/List/Partner0");
            Assert.Equal("Canvas/PartnerUI/Partner/TopPanel/CloseBtn", Highlight());
            Click("Canvas/PartnerUI/Partner/TopPanel/CloseBtn");
            Assert.False(GuideControl.Instance.IsGuiding);
            // A frame passes between rounds so the guide can show again.
            Host.Frame();
        }
    }

    [Fact]
    public void NewRoleGuidePlaysLevelFourWithRoleFiveOnTrial()
    {
        Pass(4);
        OpenUI("SelectLevelUI");
        // The button stores level 4 with role 5. The next frame opens Loading, and RunScene
        // follows two seconds later with the game music.
        Click("Canvas/Guide/NewRoleUI/Button");
        Assert.Equal("4", db.GetGameInfo("CurLevel"));
        Assert.Equal("5", db.GetGameInfo("CurRole"));
        Host.Frame();
        Assert.Equal("Loading", Host.SceneName);
        Wait(2);
        Assert.Equal("RunScene", Host.SceneName);
        Assert.Equal("BG_Game", Program.Music());
    }

    [Fact]
    public void SettingsButtonsReachTheAndroidSide()
    {
        // Console output is captured and then restored before the assert, so a failure still
        // prints to the real console.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        new GameSettingContext().MoreGame();
        new GameSettingContext().Exit();
        Console.SetOut(console);
        Assert.Equal("Android: currentActivity.MoreGame()\nAndroid: currentActivity.ExitGame()\n", output.ToString());
    }
}

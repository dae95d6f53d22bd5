/*
 * Plays the match-three level screen through the Game scene and checks what passes between it and
 * the saved GameConstants: gems, boosters, language and lives go in when a level starts, and
 * coins, levels and booster counts come back after a win, a loss or a purchase. Level sets the
 * constants a returning player would have and presses start, so tests arrange GameConstants first
 * and read gui_script, SessionInfo.current and CurrentUser.main afterwards. Win rewards are a
 * bracket chosen by the next level plus a random part, so tests seed the generator or check a
 * range. Small booster and goal classes exercise the panel's compatibility check without a running
 * level.
 */
using System.Linq;
using Player;
using UnityEngine;
using Yurowm.GameCore;
using Xunit;

namespace Tests
{
    /// <summary>The match-three level screen (scene Game) on the engine stand-in.</summary>
    public class LevelTests : PlayerTest
    {
        /// <summary>
        /// Read anew on each use, since quitting or restarting reloads the scene and replaces the
        /// instance.
        /// </summary>
        static gui_script Gui => gui_script.ins;

        /// <summary>Opens the level screen and starts the player's level, as Play does.</summary>
        string Level(int level, int gems = 0, params string[] then)
        {
            // The constants are set before the scene loads, so the start screen finds a returning
            // player with this level and these gems.
            GameConstants.TutorialComplete = 1;
            GameConstants.Level = level;
            GameConstants.Gems = gems;
            // The extra commands run inside the same capture, so their printed text is part of the
            // returned string.
            return Run(new[] { "scene Game", "wait 1", "click StartLevelButton OnClick" }.Concat(then).ToArray());
        }

        /// <summary>
        /// The cast throws if the matched target is not a booster button.
        /// </summary>
        static BoosterButton Booster(string name) => (BoosterButton)Commands.Target("BoosterButton[prefab=" + name + "]");

        [Fact]
        public void LevelScreenMirrorsGemsBoostersAndLanguageAndCopiesBoostersBack()
        {
            GameConstants.glove = 2;
            GameConstants.Language = "German";
            string state = Level(3, 200, "state");
            Assert.Contains("Level 3 started", state);
            // The game's gems appear in the level as its coin item: 200 gems give 200 coins.
            Assert.Equal(200, CurrentUser.main[ItemID.coin]);
            // Two gloves show as a count of 2 on the Magic Hammer button.
            Assert.Equal("2", Booster("Magic Hammer").counter.text);
            Assert.Equal("German", MonoBehaviourAssistant<LocalizationAssistant>.main.language);
            Assert.Same(AudioManager.instance.matchThreeMusic, AudioManager.instance.bgMusic.clip);
            // A change to the level's glove count reaches GameConstants within the two seconds
            // waited.
            CurrentUser.main[ItemID.glove] = 1;
            Run("wait 2");
            Assert.Equal(1, GameConstants.glove);
        }

        [Fact]
        public void WinPaysTheNextLevelsBracketTwiceWithX2AndShowsMoreGamesPastLevel20()
        {
            GameConstants.Coins = 1000;
            GameConstants.X2CoinsPurchased = 1;
            // Showing the YouWin page and calling the end screen pays the reward; the 3.1-second
            // wait lets the end screen finish.
            Level(21, 0, "click Pages ShowPage YouWin", "click gui_script ActiveEndScreen_func", "wait 3.1");
            Assert.Equal(22, GameConstants.Level);
            // The next level, 22, falls in the 555 bracket plus 0 to 69, and with X2 bought twice
            // the shown amount is added to the 1000 coins.
            int shown = int.Parse(Gui.currentCoins_text.text);
            Assert.InRange(shown, 555, 624);
            Assert.Equal(1000 + 2 * shown, GameConstants.Coins);
            Assert.True(Gui.endMoreGames.activeSelf);
            // Past level 20 the end screen offers another game, whose link opens 1.7 seconds in.
            Assert.Contains("OpenURL: http://links.example/petpugs", Run("click EndMoreGames OpenGame", "wait 1.7"));
            Assert.False(Gui.x2Obj.activeSelf);
            // The X2 badge appears 1.5 seconds later, with the counter then within 40 below the
            // doubled amount.
            Run("wait 1.5");
            Assert.True(Gui.x2Obj.activeSelf);
            Assert.InRange(int.Parse(Gui.currentCoins_text.text), 2 * shown - 40, 2 * shown);
        }

        [Theory]
        [InlineData(20, 550), InlineData(21, 555), InlineData(46, 560), InlineData(331, 600), InlineData(332, 605), InlineData(350, 605)]
        public void RewardBracketIsChosenByTheNextLevel(int won, int least)
        {
            Level(won);
            // Seeding with 7 makes the game's random part equal System.Random(7).Next(0, 70); with
            // no X2 purchase the coins equal the reward exactly.
            UnityEngine.Random.InitState(7);
            Gui.ActiveEndScreen_func();
            Assert.Equal(least + new System.Random(7).Next(0, 70), GameConstants.Coins);
            Run("wait 3.1");
            Assert.Equal(won > 20, Gui.endMoreGames.activeSelf);
        }

        [Fact]
        public void LostRestartNextQuitSkipAndBackToTheRooms()
        {
            Run("scene Game", "wait 1");
            gui_script before = Gui;
            // Quitting before a level starts reloads the screen: a new gui_script and no session.
            Run("click gui_script YesOnQuit", "wait 1");
            Assert.NotSame(before, Gui);
            Assert.Null(SessionInfo.current);
            // Quitting mid-level through the confirmation fails level 4, and the lose screen then
            // offers a restart.
            string lost = Level(4, 0, "click gui_script ShowQuitConfirmation", "click gui_script YesOnQuit", "click gui_script ActivateLoseScreen", "state");
            Assert.Contains("Level 4 failed", lost);
            Assert.Contains("YouLose", lost);
            Assert.Contains("loseRestartButton", lost);
            // The 0.05-second dump catches the loading scene before the level screen returns, and
            // start then begins level 4 again.
            string restarted = Run("click gui_script RestartLevel", "wait 0.05", "state", "wait 1", "click StartLevelButton OnClick");
            Assert.Contains("scene Loading:", restarted);
            Assert.Contains("Level 4 started", restarted);
            // Skip wins the level outright and sets FirstPass; without an X2 purchase the badge
            // stays hidden.
            Assert.Contains("YouWin", Run("click gui_script Skip", "wait 0.1", "state"));
            Assert.Equal(1, PlayerPrefs.GetInt("FirstPass"));
            Assert.False(Gui.x2Obj.activeSelf);
            // Quitting the next level's start screen, before Play, fails no level: the screen reloads.
            string quit = Run("click gui_script ActiveEndScreen_func", "click gui_script StartLevelNext", "wait 1", "click gui_script YesOnQuit", "wait 1", "click StartLevelButton OnClick");
            Assert.DoesNotContain("failed", quit);
            Assert.Equal(5, LevelAssistant.selected.number);
            Assert.Contains("scene GameRoom:", Run("click gui_script ExitToRoom", "wait 1", "state"));
            Assert.Contains("scene GameRoom:", Run("scene Game", "wait 1", "click gui_script ExitBeforeStarting", "wait 1", "state"));
        }

        [Fact]
        public void WithoutLivesRestartOpensThePanelAndTheLoseScreenHidesRestart()
        {
            // With no lives a restart opens the lives panel instead of reloading, and the lose
            // screen hides its restart button and centres exit at x 0.
            GameConstants.lifes = 0;
            string state = Level(4, 0, "click gui_script ActivateLoseScreen", "click gui_script RestartLevel", "wait 1", "state");
            Assert.Contains("notEnoughLivesPanel", state);
            Assert.DoesNotContain("scene Loading:", state);
            Assert.False(Gui.loseRestartButton.gameObject.activeSelf);
            Assert.Equal(0, Gui.loseExitButton.anchoredPosition.x);
        }

        [Fact]
        public void TheLastLevelShowsComingSoonThenTheRooms()
        {
            // At the last level the next-level button shows a coming-soon panel instead of
            // loading; its OK button returns to the rooms.
            string state = Level(GameConstants.maxNumberOfMatch3Levels, 0, "click gui_script StartLevelNext", "wait 1", "state");
            Assert.Contains("newLevelComingSoon", state);
            Assert.DoesNotContain("scene Loading:", state);
            Assert.Contains("scene GameRoom:", Run("click gui_script OkayOnNewLevelsComingSoon", "wait 1", "state"));
        }

        [Fact]
        public void LowMemoryDevicesGetTheLowEndScreensAndGoHomeThroughLoading()
        {
            // 2000 selects the low-end win and lose screens; the value is static, so finally puts
            // 3000 back even when an assertion throws.
            SystemInfo.systemMemorySize = 2000;
            try
            {
                Level(4, 0, "click gui_script ActivateLoseScreen", "click gui_script ActiveEndScreen_func", "wait 4.1");
                Assert.True(Gui.gameLoseScreenLowEnd.activeSelf);
                Assert.True(Gui.gameWinScreenLowEnd.activeSelf);
                Assert.Contains("scene GameRoom:", Run("click gui_script ExitToRoom", "wait 1", "state"));
                Assert.Contains("scene GameRoom:", Run("scene Game", "wait 1", "click gui_script ExitBeforeStarting", "wait 1", "state"));
            }
            finally
            {
                SystemInfo.systemMemorySize = 3000;
            }
        }

        [Fact]
        public void ALifeCosts90GemsNoneAddedAtFiveTooFewOpenTheStore()
        {
            GameConstants.lifes = 4;
            // One life costs 90 gems: 190 become 100 and lives reach five.
            Level(1, 190, "click gui_script BuyExtraLives");
            Assert.Equal(5, GameConstants.lifes);
            Assert.Equal(100, CurrentUser.main[ItemID.coin]);
            // The next two clicks add no life; gems go from 100 to 10, and with 10 left, under the
            // 90 price, a click opens the store.
            string state = Run("click gui_script BuyExtraLives", "click gui_script BuyExtraLives", "wait 0.1", "state");
            Assert.Equal(5, GameConstants.lifes);
            Assert.Equal(10, GameConstants.Gems);
            Assert.Contains("scene Store:", state);
        }

        [Fact]
        public void BoostersByKindSelectedWhenOwnedBoughtWithGemsStoreWhenShort()
        {
            GameConstants.glove = 1;
            // The hammer, owned once through the glove count, is selected on tap; the shuffle, not
            // owned, opens its buy panel at 150 gems.
            Level(1, 200, "tap \"BoosterButton[prefab=Magic Hammer]\"", "tap \"BoosterButton[prefab=Magic Shuffle]\"");
            Assert.Equal(new[] { "Magic Ball" }, Names(BoosterPanel.Type.MultipleUse));
            Assert.Equal(new[] { "Magic Hammer", "Magic Shuffle" }, Names(BoosterPanel.Type.SingleUse));
            Assert.Equal(ItemID.glove, SessionInfo.current.mBooster.itemID);
            Assert.True(Booster("Magic Shuffle").buyPanel.activeSelf);
            Assert.Equal("150", Booster("Magic Shuffle").buyValue.text);
            // Hidden and shown again, the button still follows the count.
            Run("click \"BoosterButton[prefab=Magic Shuffle]\" SetActive false", "click \"BoosterButton[prefab=Magic Shuffle]\" SetActive true");
            // Buying the shuffle spends 150 of 200 gems for one tornado; the Ball is not bought
            // with the 50 left, so its panel closes, no fireworks are added and the store opens.
            string state = Run("click \"BoosterButton[prefab=Magic Shuffle]\" BuyBooster", "tap \"BoosterButton[prefab=Magic Ball]\"",
                "click \"BoosterButton[prefab=Magic Ball]\" BuyBooster", "wait 0.3", "state");
            Assert.Equal(1, GameConstants.tornado);
            Assert.Equal("1", Booster("Magic Shuffle").counter.text);
            Assert.Equal(50, GameConstants.Gems);
            Assert.Equal(0, GameConstants.fireworks);
            Assert.False(Booster("Magic Ball").buyPanel.activeSelf);
            Assert.Contains("scene Store:", state);
        }

        /// <summary>
        /// Single throws unless exactly one panel of the type exists; buttons are listed by icon
        /// sprite name in hierarchy order.
        /// </summary>
        static string[] Names(BoosterPanel.Type type) => UnityEngine.Object.FindObjectsOfType<BoosterPanel>().Single(p => p.type == type)
            .GetComponentsInChildren<BoosterButton>().Select(b => b.icon.sprite.name).ToArray();

        [Fact]
        public void BoostersTheSessionDisablesAreNeitherSelectedNorOffered()
        {
            GameConstants.glove = 1;
            Level(1, 200);
            // Turning boosters off on the running session stops both selection and the buy panel.
            SessionInfo.current.settings.sBoostersEnable = false;
            Run("tap \"BoosterButton[prefab=Magic Hammer]\"", "tap \"BoosterButton[prefab=Magic Shuffle]\"");
            Assert.Null(SessionInfo.current.mBooster);
            Assert.False(Booster("Magic Shuffle").buyPanel.activeSelf);
        }

        /// <summary>
        /// RuleBooster accepts any rule that has not failed; GoalBooster accepts only a RedGoal.
        /// </summary>
        class RuleBooster : SingleUseBooster, ILevelRuleExclusive { public bool IsCompatibleWith(LevelRule rule) => !rule.failed; }
        class GoalBooster : SingleUseBooster, IGoalExclusive { public bool IsCompatibleWithGoal(ILevelGoal goal) => goal is RedGoal; }
        class RedGoal : ILevelGoal { }
        class BlueGoal : ILevelGoal { }

        [Fact]
        public void ValidateKeepsBoostersCompatibleWithTheRuleAndAGoal()
        {
            // The session is built directly, without the scene, so Validate reads only this rule
            // and these goals.
            SessionInfo.current = new SessionInfo(new LevelDesign { number = 1 });
            var rule = Engine.CreatePrefab("rule").AddComponent<RuleBooster>();
            var goal = Engine.CreatePrefab("goal").AddComponent<GoalBooster>();
            Assert.True(BoosterPanel.Validate(rule));
            // A goal-bound booster is invalid with no goals and with only a blue one; adding a red
            // goal makes it valid, so one matching goal is enough.
            Assert.False(BoosterPanel.Validate(goal));
            SessionInfo.current.settings.goals.Add(new BlueGoal());
            Assert.False(BoosterPanel.Validate(goal));
            SessionInfo.current.settings.goals.Add(new RedGoal());
            Assert.True(BoosterPanel.Validate(goal));
            // Failing the rule makes the rule-bound booster invalid, while a booster bound to
            // neither stays valid.
            SessionInfo.current.rule.failed = true;
            Assert.False(BoosterPanel.Validate(rule));
            Assert.True(BoosterPanel.Validate(Engine.CreatePrefab("plain").AddComponent<SingleUseBooster>()));
        }

        [Fact]
        public void SoundTogglesNotificationAndPermissionOnce()
        {
            GameConstants.TutorialComplete = 1;
            string shown = Run("scene Game", "wait 1", "click gui_script ToggleMusic", "click gui_script ToggleSFX",
                "click gui_script ShowNotification \"5 moves left\"", "click gui_script ShowNotificationPermission", "click pausePanel SetActive true", "state");
            Assert.Equal(0, GameConstants.MusicVolume);
            Assert.Equal(0, MonoBehaviourAssistant<AudioAssistant>.main.sfxVolume);
            Assert.Contains("musicOffButton", shown);
            Assert.Contains("sfxOffButton", shown);
            Assert.Contains("nofiticationText: \"5 moves left\"", shown);
            Assert.Contains("notificationPermissionPanel", shown);
            // Music comes back on, and after accepting, the notification panel is hidden within
            // two seconds.
            Run("click gui_script ToggleMusic", "click gui_script AcceptNotification", "wait 2");
            Assert.True(Gui.musicOnButton.activeSelf);
            Assert.False(Gui.notificationPanel.activeSelf);
            // After a relaunch the permission request is not shown again.
            Restart();
            Run("scene Game", "wait 1", "click gui_script ShowNotificationPermission");
            Assert.False(Gui.notificationPermissionPanel.activeSelf);
        }

        [Fact]
        public void GoalColourShowsItsIcon()
        {
            // Setting Blue leaves only the Blue icon active.
            Run("scene Game", "wait 1", "click TargetCounterColor set_color Blue");
            var goal = (TargetCounterColor)Commands.Target("TargetCounterColor");
            Assert.Equal(new[] { "Blue" }, goal.icons.Where(i => i.activeSelf).Select(i => i.name));
        }

        [Fact]
        public void DeveloperKeysAndCheats()
        {
            GameConstants.Coins = 5000;
            // PageDown turns 1000 coins into 1000 gems.
            Run("key PageDown");
            Assert.Equal(4000, GameConstants.Coins);
            Assert.Equal(1000, GameConstants.Gems);
            var menu = (MainMenu)Commands.Target("MainMenu");
            // With cheats on, one frame with four touches raises coins by 1000, from 4000 to 5000.
            menu.cheatsOn = true;
            Input.SetTouches(new Touch[4]);
            Run(() => Engine.Frame());
            // Touches are cleared after that frame so later frames see none.
            Input.SetTouches(null);
            Assert.Equal(5000, GameConstants.Coins);
            // These keys and the Cheat button during level 2 leave 120 coins from 100, 19 moves, 5
            // tornados and 15 lives; Alpha2 then starts the level again.
            Level(2, 100, "key Alpha1", "key Alpha3", "click gui_script Cheat", "wait 2.1");
            Assert.Equal(120, CurrentUser.main[ItemID.coin]);
            Assert.Equal(19, SessionInfo.current.GetMovesCount());
            Assert.Equal(5, GameConstants.tornado);
            Assert.Equal(15, CurrentUser.main[ItemID.life]);
            Assert.Contains("Level 2 started", Run("key Alpha2"));
        }
    }
}

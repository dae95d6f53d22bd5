/*
 * Opens the settings screen over the room once the tutorial is off and checks its sound toggles,
 * link buttons and more-games page, and that closing settings gives the room camera back. Sound
 * volumes and the end-screen game counter are saved, so tests relaunch and read them again. One
 * test sets volumes near zero first to show where the buttons switch between on and off.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SettingsTests : PlayerTest
    {
        /// <summary>The room with the tutorial ended, then the settings screen over it.</summary>
        string OpenSettings() => Run("wait 6", "click MainMenu GoToOneHome", "wait 2", "click Tutorials DisableAllTutorial", "scene Settings add");

        /// <summary>
        /// Settings turns this handler off while open, and closing settings turns it back on.
        /// </summary>
        static CameraHandler RoomCamera => Camera.main.GetComponent<CameraHandler>();

        [Fact]
        public void SettingsTogglesSoundOpensPagesAndGivesTheCameraBack()
        {
            Assert.DoesNotContain("Exception", OpenSettings());
            Assert.False(RoomCamera.cameraActive);
            string state = Run("click Settings ToggleSFX", "click Settings ToggleMusic", "state");
            // The sound line gives saved and playing volumes: both toggles from full go to 0, and
            // toggling sound effects again returns it to 1.
            Assert.Contains("sound: music 0, sfx 0; playing at music 0, sfx 0", state);
            Assert.Contains("sfxOffButton", state);
            Assert.Contains("musicOffButton", state);
            Assert.DoesNotContain("sfxOnButton", state);
            state = Run("click Settings ToggleSFX", "state");
            Assert.Contains("sound: music 0, sfx 1; playing at music 0, sfx 1", state);
            Assert.Contains("sfxOnButton", state);

            // Each button prints what it opens: outside pages, the share call with the Intro.png
            // path, the review request with its analytics event, and the language and more-games
            // scenes.
            string shown = Run("click Settings feedback", "click Settings likeus", "click Settings Share", "click Settings rateUrApp",
                "click Settings OpenLanguageSelect", "click Settings MoreGames", "state");
            Assert.Contains("OpenURL: https://feedback.example/forms/room-design", shown);
            Assert.Contains("OpenURL: https://social.example/studio/", shown);
            Assert.Contains("[Etcetera] share Share:", shown);
            Assert.Contains(dir + "/Intro.png", shown);
            Assert.Contains("[Etcetera] opens the store review page", shown);
            Assert.Contains("[Facebook] event rate_button", shown);
            Assert.Contains("scene Language:", shown);
            Assert.Contains("scene MoreGames:", shown);

            // Closing both screens unloads settings without an exception and reactivates the
            // camera.
            state = Run("click MoreGames ExitMoreGames", "click Settings ExitSettings", "state");
            Assert.DoesNotContain("scene Settings:", state);
            Assert.DoesNotContain("Exception", state);
            Assert.True(RoomCamera.cameraActive);

            Restart();
            // After the relaunch the menu already plays at the saved volumes, music 0 and sound
            // effects 1.
            Assert.Contains("sound: music 0, sfx 1; playing at music 0, sfx 1", Run("wait 6", "state"));
            Assert.Contains("musicOffButton", OpenSettings() + Run("state"));
        }

        [Fact]
        public void MoreGamesOpensItsLinksAndExitClosesIt()
        {
            OpenSettings();
            string shown = Run("click Settings MoreGames", "click MoreGames moreGamestubetycoon", "click MoreGames moreGamesCafe",
                "click MoreGames moreCatHomeDesign", "click MoreGames ExitMoreGames", "state");
            Assert.Contains("OpenURL: http://links.example/tubetycoon", shown);
            Assert.Contains("OpenURL: http://links.example/cafe", shown);
            Assert.Contains("OpenURL: http://links.example/cathomedesign", shown);
            Assert.DoesNotContain("scene MoreGames:", shown);
            Assert.Contains("scene Settings:", shown);
        }

        [Fact]
        public void EndMoreGamesCounterAdvancesAcrossLaunchesAndWrapsToTheFirstGame()
        {
            // Four launches show the three games in turn, then wrap to the first.
            string[] expected = { "petpugs", "cathomedesign", "tubetycoon", "petpugs" };
            GameConstants.TutorialComplete = 1;
            foreach (string game in expected)
            {
                // The level screen's end panel, as the Game scene holds it: hidden until a won level shows it.
                EndMoreGames end = null;
                // The panel is built inside Run so anything printed while making it is captured
                // and dropped.
                Run(() => end = Scenes.MakeEndMoreGames(null));
                Assert.Contains("OpenURL: http://links.example/" + game, Run("click endMoreGames SetActive true", "click EndMoreGames OpenGame"));
                Assert.Equal(game, end.gameIcon.sprite.name);
                Restart();
            }
            // After the wrap the saved counter reads 1; the -1 default would come back only if
            // nothing was saved.
            Assert.Equal(1, PlayerPrefs.GetInt("endMoreGames", -1));
        }

        [Fact]
        public void SoundButtonsShowOffAtOrBelowTheThresholdAndTogglesGoToFullFromAnyOtherVolume()
        {
            Run("wait 6", "click MainMenu GoToOneHome", "wait 2", "click Tutorials DisableAllTutorial");
            // 0.05 counts as off and 0.06 as on, so the buttons switch just above 0.05.
            GameConstants.SFXVolume = 0.05f;
            GameConstants.MusicVolume = 0.06f;
            string state = Run("scene Settings add", "state");
            Assert.Contains("sfxOffButton", state);
            Assert.Contains("musicOnButton", state);
            Assert.DoesNotContain("sfxOnButton", state);
            Assert.DoesNotContain("musicOffButton", state);

            // Each toggle from a volume other than full goes to 1, even music at 0.06 that already
            // showed as on.
            state = Run("click Settings ToggleSFX", "click Settings ToggleMusic", "state");
            Assert.Contains("sound: music 1, sfx 1; playing at music 1, sfx 1", state);
            Assert.Contains("sfxOnButton", state);
            Assert.Contains("musicOnButton", state);
        }
    }
}

/*
 * Drives the game through typed commands from a fresh launch and checks what it prints and what
 * its state dump shows: launch services and ads, the main menu, saving across restarts, unlocking
 * and renaming rooms, the camera and the timed background. Many tests call Home first, which
 * finishes one launch with the tutorial turned off and then relaunches, because a relaunch on an
 * unfinished tutorial wipes the progress. Line and Room cut a single line, or one room's indented
 * block, out of the state text so each assertion looks only there.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The start, the main menu, saving, and the home: rooms, renaming, camera and background.</summary>
    public class HomeTests : PlayerTest
    {
        /// <summary>
        /// Presses the main menu's home button; the room scene needs a further wait of about two
        /// seconds before its state shows.
        /// </summary>
        const string GoHome = "click MainMenu GoToOneHome";

        /// <summary>Ends the tutorial, launches again and goes home, as a returning player does.</summary>
        string Home()
        {
            // The first launch must reach the room and turn its tutorial off before the restart,
            // since a relaunch with the tutorial still on resets coins, gems, XP and furniture.
            // Its output is dropped, so callers see only the second launch.
            Run("wait 6", GoHome, "wait 2", "click Tutorials DisableAllTutorial");
            return Restart() + Run("wait 6", GoHome, "wait 2");
        }

        /// <summary>
        /// Returns the first line that begins with start, with its indent trimmed; First throws
        /// when no line matches, which fails the calling test.
        /// </summary>
        static string Line(string state, string start) => state.Split('\n').First(l => l.StartsWith(start)).Trim();

        /// <summary>What the state shows under a room.</summary>
        static string Room(string state, int n) => Regex.Match(state, "\n  Room " + n + "\n((    .*\n)*)").Groups[1].Value;

        [Fact]
        public void LaunchStartsTheServicesAndTheMenu()
        {
            // The constructor already made the first launch, so this is the second launch on the
            // same save, and its output holds what was printed before any waiting.
            string launch = Restart();
            Assert.Contains("product data asked for 22 products", launch);
            Assert.Contains("[Flurry] session started", launch);
            Assert.Contains("[AdMob] interstitial", launch);
            Assert.Contains("[Unity Ads] banner", launch);
            Assert.Contains("[AdMob] rewarded ad", launch);
            // The background line may appear in the launch output or in a later dump, so both are
            // joined before the check.
            Assert.Contains("background: Background ", launch + Run("state"));
            Assert.Contains("loadingPanel", Run("state"));
            // Intro.png is written to the save folder only after about 1.2 seconds of game time,
            // which is why the check is split around the wait.
            Assert.False(File.Exists(Path.Combine(dir, "Intro.png")));
            Run("wait 1.2");
            Assert.True(File.Exists(Path.Combine(dir, "Intro.png")));
            // Four more seconds, 5.2 in all, close the loading panel and bring up the language
            // scene.
            string state = Run("wait 4", "state");
            Assert.DoesNotContain("loadingPanel", state);
            Assert.Contains("scene Language:", state);
            Assert.DoesNotContain("gamelaunch", launch + state);
        }

        [Fact]
        public void OnlyTheThirdLaunchTriesAnInterstitialAndLanguageOpensOnce()
        {
            // Home covers the first two launches, and neither shows the launch ad.
            Assert.DoesNotContain("gamelaunch", Home());
            Restart();
            // The third launch, on a save whose tutorial is done, shows the 'gamelaunch' ad and
            // skips the language scene.
            string third = Run("wait 6", "state");
            Assert.Contains("[Unity Ads] shows ad 'gamelaunch'", third);
            Assert.DoesNotContain("scene Language:", third);
        }

        [Fact]
        public void ProgressIsKeptAcrossARestart()
        {
            Home();
            // Room 1 costs 500 of the 20000 coins and earns 1000 XP; PageUp then adds 1000 coins
            // and 1000 gems, giving the 20500 coins and 1000 gems read after the restart.
            Run("tap \"Room 1\"", "key PageUp");
            Restart();
            string state = Run("wait 6", GoHome, "wait 2", "state");
            Assert.Contains("coins 20500, gems 1000, XP 1000", state);
            Assert.Contains("furniture: Basic Desk_600 x1", state);
            // Room 1 stays unlocked with no price label, and Room 2 still asks 1000.
            Assert.DoesNotContain("costLabel", Room(state, 1));
            Assert.Contains("costToUnlockText: \"1000\"", Room(state, 2));
        }

        [Fact]
        public void AnUnfinishedTutorialStartsThePlayerAfresh()
        {
            // Without Home the tutorial is still running when the player reaches the room with
            // 20000 coins.
            Assert.Contains("coins 20000", Run("wait 6", GoHome, "wait 2", "state"));
            Restart();
            string state = Run("state");
            // Read straight after Restart with no wait: the totals are already zero and the
            // furniture list is empty.
            Assert.Contains("coins 0, gems 0, XP 0", state);
            Assert.Contains("furniture: \n", state);
        }

        [Fact]
        public void MainMenuButtons()
        {
            // Before the six-second loading ends, asking for the quit panel leaves it hidden.
            Assert.DoesNotContain("areYouSurePanel", Run("click MainMenu ShowHideAreYouSurePanel true", "state"));
            Run("wait 6");
            Assert.Contains("share Share", Run("click MainMenu Share"));
            Assert.Contains(Path.Combine(dir, "Intro.png"), Run("click MainMenu Share"));
            string rate = Run("click MainMenu rateUrApp");
            Assert.Contains("review page", rate);
            Assert.Contains("[Facebook] event rate_button", rate);
            Assert.Contains("areYouSurePanel", Run("click MainMenu ShowHideAreYouSurePanel true", "state"));
            // QuitYes prints the quit call and sets Application.quitRequested, which the test
            // reads instead of a real exit.
            Assert.Contains("Application.Quit", Run("click MainMenu QuitYes"));
            Assert.True(Application.quitRequested);
            Restart();
            // The home button first shows the loading scene; two seconds later the room scene has
            // replaced it.
            Assert.Contains("scene Loading:", Run("wait 6", GoHome, "state"));
            string home = Run("wait 2", "state");
            Assert.Contains("scene GameRoom:", home);
            Assert.DoesNotContain("scene Loading:", home);
        }

        [Fact]
        public void FetchesAPageFromALocalServer()
        {
            // Binding to port 0 lets the system pick a free port, which is read and released so
            // HttpListener can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // Every request gets the same page, but only the root path gets status 200; GetContext
            // throws once Stop is called, which ends the loop.
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    try { context = server.GetContext(); } catch { return; }
                    byte[] page = Encoding.UTF8.GetBytes("<html><head><title>Home</title></head><body>" + new string('x', 100) + "</body></html>");
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/" ? 200 : 404;
                    context.Response.OutputStream.Write(page);
                    context.Response.Close();
                }
            });
            string url = "http://127.0.0.1:" + port + "/";
            // The markup before the x's is 44 characters, so 44 plus 36 x's means the call returns
            // exactly the first 80 characters; the closing quote pins that length.
            Assert.Contains("GetHtmlFromUri returned \"<html><head><title>Home</title></head><body>" + new string('x', 36) + "\"", Run("click DontDestroy GetHtmlFromUri " + url));
            // A 404 reply yields an empty string although its body is the same page.
            Assert.Contains("GetHtmlFromUri returned \"\"", Run("click DontDestroy GetHtmlFromUri " + url + "missing"));
            server.Stop();
            // With the server stopped the request cannot connect, and the result is again empty.
            Assert.Contains("GetHtmlFromUri returned \"\"", Run("click DontDestroy GetHtmlFromUri " + url));
        }

        [Fact]
        public void UnlockingARoom()
        {
            Home();
            // Tapping Room 3 while Room 1 is still locked changes nothing.
            Assert.Contains("coins 20000, gems 0, XP 0", Run("tap \"Room 3\"", "state"));
            string state = Run("tap \"Room 1\"", "state");
            // XP grows by twice the price: Room 1 costs 500 and gives 1000 XP, and Room 3 below
            // costs 1000 and lifts XP from 1000 to 3000.
            Assert.Contains("coins 19500, gems 0, XP 1000", state);
            // Splitting on the label and subtracting one counts its occurrences: four rooms now
            // show 1000, and no 500 price is left.
            Assert.Equal(4, state.Split("costToUnlockText: \"1000\"").Length - 1);
            Assert.DoesNotContain("costToUnlockText: \"500\"", state);
            Assert.Contains("roomNameEditBox\n        roomNameInput: \"Untitled\"", state);
            Assert.Contains("coinsValueText: \"19500\"", state);
            // The name box opened by the unlock is closed first so the tap reaches Room 3.
            state = Run("click UIManager ShowRoomNameEditBox false", "tap \"Room 3\"", "state");
            Assert.Contains("coins 18500, gems 0, XP 3000", state);
            Assert.Contains("costToUnlockText: \"2000\"", state);
        }

        [Fact]
        public void TooFewCoinsOpensThePanel()
        {
            Home();
            // Each PageDown turns 1000 coins into 1000 gems, so 20 presses move all 20000 coins,
            // leaving none for the 500 price.
            Run(Enumerable.Repeat("key PageDown", 20).ToArray());
            string state = Run("tap \"Room 1\"", "state");
            Assert.Contains("coins 0, gems 20000, XP 0", state);
            // Gems do not pay for rooms: the coins panel opens, no name box appears and Room 1
            // keeps its price.
            Assert.Contains("notEnoughCoinsPanel", state);
            Assert.DoesNotContain("roomNameEditBox", state);
            Assert.Contains("costToUnlockText: \"500\"", Room(state, 1));
        }

        [Fact]
        public void RenamingARoomIsKept()
        {
            Home();
            string state = Run("click Room[roomNum=0] ShowRoomNameChangeBox", "type roomNameInput Kitchen", "click UIManager ConfirmRoomName", "state");
            Assert.Contains("roomNameText: \"Kitchen\"", Room(state, 0));
            Assert.DoesNotContain("roomNameEditBox", state);
            Assert.Contains("GetCurrentRoom returned \"Kitchen\"", Run("click DontDestroy GetCurrentRoom"));
            Restart();
            // Home turned the tutorial off earlier, so this relaunch keeps the saved name, and the
            // box's input is filled with it.
            state = Run("wait 6", GoHome, "wait 2", "click Room[roomNum=0] ShowRoomNameChangeBox", "state");
            Assert.Contains("roomNameText: \"Kitchen\"", state);
            Assert.Contains("roomNameInput: \"Kitchen\"", state);
            // Confirming an empty name falls back to Untitled.
            state = Run("type roomNameInput \"\"", "click UIManager ConfirmRoomName", "state");
            Assert.Contains("roomNameText: \"Untitled\"", Room(state, 0));
        }

        [Fact]
        public void ChoosingARoomToFurnish()
        {
            Home();
            Run("tap \"Room 2\"", "click UIManager ShowRoomNameEditBox false");
            // In WAITING state a tap on an unlocked room leaves the camera at its overview, origin
            // with size 13.
            Assert.Contains("home: WAITING, room 2, camera (0.0, 0.0, -10.0) size 13", Run("tap \"Room 2\"", "state"));
            // After switching to SELECTROOM the tap enters EDITINGROOM, centres on Room 2 at x 18
            // with size 6.5 and shows the furniture scroll view.
            string state = Run("click GameRoom ChangeGameStatus SELECTROOM", "tap \"Room 2\"", "state");
            Assert.Contains("home: EDITINGROOM, room 2, camera (18.0, 0.0, -10.0) size 6.5", state);
            Assert.Contains("scrollViewItems", state);
        }

        [Fact]
        public void CameraZoomsAndPansWithinBounds()
        {
            Home();
            // One scroll step takes the size from 13 to 8; bigger steps are clamped, so 10 steps
            // stop at 3 and -10 steps at 25.
            Assert.Contains("size 8, handler", Run("scroll 1", "state"));
            Assert.Contains("size 3, handler", Run("scroll 10", "state"));
            Assert.Contains("size 25, handler", Run("scroll -10", "state"));
            // The first drag moves x to 6.5, the second is held at 10, and two drags to (540,
            // 1920) carry y to -18.
            Assert.Contains("camera (6.5, 0.0, -10.0)", Run("drag \"Main Camera\" 0 960", "state"));
            Assert.Contains("camera (10.0, 0.0, -10.0)", Run("drag \"Main Camera\" 0 960", "state"));
            Assert.Contains("camera (10.0, -18.0, -10.0)", Run("drag \"Main Camera\" 540 1920", "drag \"Main Camera\" 540 1920", "state"));
            Run("click GameRoom ChangeGameStatus SELECTROOM", "tap \"Room 0\"");
            // While Room 0 is being edited the camera sits at x -18 with size 6.5 and a drag
            // leaves it there.
            Assert.Contains("camera (-18.0, 0.0, -10.0) size 6.5", Run("drag \"Main Camera\" 0 0", "state"));
        }

        [Fact]
        public void CameraIgnoresInputDuringTheTutorial()
        {
            Run("wait 6", GoHome, "wait 2");
            // With the tutorial left on, scroll and drag both leave the starting camera unchanged.
            Assert.Contains("camera (0.0, 0.0, -10.0) size 13, handler", Run("scroll 1", "drag \"Main Camera\" 0 960", "state"));
        }

        [Fact]
        public void BackgroundShowsTheSavedColourAndChangesEvery300Seconds()
        {
            // Seeding Unity's random generator makes the sequence of background picks the same on
            // each run.
            Random.InitState(3);
            Home();
            string first = Line(Run("state"), "background:"), shown = first;
            // A pick can repeat the shown colour, so the loop waits up to ten 300-second periods
            // for a change, checking each time that the shown background matches the saved
            // ChangeColor value.
            for (int i = 0; i < 10 && shown == first; i++)
            {
                Assert.Equal("background: Background " + PlayerPrefs.GetInt("ChangeColor"), shown);
                shown = Line(Run("wait 300", "state"), "background:");
            }
            Assert.NotEqual(first, shown);
            Assert.Equal("background: Background " + PlayerPrefs.GetInt("ChangeColor"), shown);
        }
    }
}

/*
 * Walks the first-run tutorial through command scripts built from the step arrays below, checking
 * which tutorial objects show after each step, what a finished or unfinished tutorial leaves after
 * Restart, and how purchases end it or fail to. The arrays are cut with Take and Skip so a test
 * can stop mid-sequence and assert before running the rest, so the order of entries within each
 * array matters. Tut and Shown read the single live Tutorials component and whether an object is
 * active in the hierarchy.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The first run's tutorial. Its scene buttons are typed as the calls each one makes:
    /// page next: Tutorials.ShowPage N (page 2's: ShowRename; the rename box's confirm: ConfirmRoomName
    /// and ShowPage 3); furniture: Store on, HideFurnitureButton, its hand off; exit: Store and
    /// FurniturePanel ExitBuyFurniture; edit: its hand off, the select-room hand on; then the room,
    /// the chair's add button, any tap, layer up, a drag of the chair and rotate.
    /// </summary>
    public class TutorialTests : PlayerTest
    {
        /// <summary>
        /// The first two entries are used alone to catch the intro while it types, and Skip(1)
        /// drops the first wait when a test has already waited.
        /// </summary>
        static readonly string[] Home = { "wait 6", "click MainMenu GoToOneHome", "wait 2" };
        /// <summary>
        /// Take(4) stops after the rename box opens; Skip(4) resumes at confirming the name.
        /// </summary>
        static readonly string[] Pages = { "click Tutorials ShowPage 2", "wait 2", "click Tutorials ShowRename", "wait 2.5",
            "click UIManager ConfirmRoomName", "click Tutorials ShowPage 3", "wait 2", "click Tutorials ShowPage 4", "wait 2", "click Tutorials ShowPage 5" };
        static readonly string[] Furniture = { "click Store SetActive true", "click Tutorials HideFurnitureButton", "click furnitureHand SetActive false", "wait 1" };
        static readonly string[] ExitAndEdit = { "click Store ExitBuyFurniture", "click FurniturePanel ExitBuyFurniture",
            "click editHand SetActive false", "click handSelectRoom SetActive true", "tap \"Room 0\"" };
        /// <summary>
        /// Indexed one step at a time by the first test, so each placement step can be checked
        /// before the next.
        /// </summary>
        static readonly string[] Chair = { "click \"AddFurnitureButton[itemSprite=Chair Backview_200]\" AddItemToRoom", "tap whereDitItGoText",
            "click EditRoom ChangeItemLayer true", "drag \"Chair Backview_200(Clone)\" 700 1100", "click EditRoom RotateObject" };

        static string Buy(string itemName) => "click \"BuyFurnitureButton[itemName=" + itemName + "]\" BuyThisFurniture";

        /// <summary>
        /// Single throws unless exactly one Tutorials component exists across the loaded scenes.
        /// </summary>
        static Tutorials Tut => Scenes.AllComponents().OfType<Tutorials>().Single();

        /// <summary>
        /// Uses activeInHierarchy, so an object with an inactive parent counts as not shown.
        /// </summary>
        static bool Shown(GameObject go) => go.activeInHierarchy;

        [Fact]
        public void FirstRunTeachesBuyingAndPlacingThenEndsForGood()
        {
            // After only 0.3 seconds the intro text is still typing, while the starter desk is
            // already placed and 20000 coins are given.
            string state = Run(Home.Take(2).Append("wait 0.3").Append("state").ToArray());
            Assert.Contains("coins 20000,", state);
            Assert.Contains("Basic Desk_600 x1 (0 unplaced)", state);
            Assert.Contains("    Basic Desk_600(Clone)", state);
            Assert.DoesNotContain("introText1: \"Tutorial text 1\"", state);
            Assert.False(UIManager.instance.bottomMainPanel.activeSelf || UIManager.instance.topMainPanel.activeSelf);
            // Next while the text types only finishes it.
            state = Run("click Tutorials ShowPage 2", "state");
            Assert.Contains("introText1: \"Tutorial text 1\"", state);
            Assert.DoesNotContain("tutorialPage2", state);

            // Running to the open rename box before checking it and the camera size; the rest runs
            // after.
            Run(Pages.Take(4).ToArray());
            Assert.True(UIManager.instance.roomNameEditBox.activeSelf);
            Assert.Equal(7, Camera.main.orthographicSize);
            Run(Pages.Skip(4).Concat(Furniture).ToArray());
            // Single throws unless exactly one shop button shows "Chair Backview".
            var chair = Object.FindObjectsOfType<BuyFurnitureButton>().Single(b => b.displayName == "Chair Backview");
            Assert.True(Shown(Tut.tutorialBlack.gameObject));
            Assert.Equal(new Vector2(0, 904.7f), chair.transform.parent.GetComponent<RectTransform>().anchoredPosition);

            // Buying the chair moves the tutorial to the exit step and lifts the black overlay.
            Run(Buy("Chair Backview_200"));
            Assert.True(Shown(Tut.exitHand) && Shown(Tut.tutorialExitButton) && !Shown(Tut.tutorialBlack.gameObject));
            Run(ExitAndEdit.Take(2).ToArray());
            Assert.True(Shown(Tut.editHand) && Shown(Tut.tutorialEditButton) && !Shown(Store.instance.gameObject));
            Run(ExitAndEdit.Skip(2).ToArray());
            Assert.Equal(GameRoom.GameStatus.EDITINGROOM, GameRoom.instance.currentGameStatus);
            Assert.True(Shown(Tut.addFurnitureHand) && !Shown(Tut.tutorialEditButton));

            // Placed behind the desk, then raised two layers by one press.
            Run(Chair[0]);
            Item placed = GameRoom.instance.allRooms[0].allItems.Single();
            // The new chair starts at layer -1 with the edit panel closed.
            Assert.Equal((-1, false), (placed.layerId, EditRoom.instance.gameObject.activeSelf));
            Assert.True(Shown(Tut.whereDitItGoText));
            Run(Chair[1], Chair[2]);
            Assert.Equal(1, placed.layerId);
            Assert.True(Shown(Tut.tutorialDragText));
            Run(Chair[3]);
            Assert.NotEqual(0f, placed.thisItem.x);
            Assert.True(Shown(Tut.tutorialRotateText));
            Run(Chair[4]);
            Assert.Equal(1, placed.thisItem.rotationID);
            Assert.True(Shown(Tut.amazingText) && Shown(Tut.furnitureHand));

            Run(Furniture);
            Assert.True(Shown(Tut.tutorialBlack.gameObject));
            Run(Buy("Basic Window_300"));
            // The second tutorial purchase finishes it: TutorialComplete becomes 1 and tutorialOn
            // false.
            Assert.Equal((1, false), (GameConstants.TutorialComplete, GameConstants.tutorialOn));
            Assert.True(Shown(Tut.mainFurnitureButton) && !Shown(Tut.tutorialBlack.gameObject) && !Shown(Tut.furnitureButton));
            Assert.True(Shown(UIManager.instance.topMainPanel) && Shown(UIManager.instance.bottomMainPanel));
            Assert.False(Shown(Tut.amazingText) || Shown(Tut.tutorialDrag) || Shown(Tut.blackDragLong));

            Restart();
            state = Run(Home.Append("state").ToArray());
            Assert.False(Tut.gameObject.activeSelf);
            // 20000 less the chair's 200 and the window's 300 gives 19500, and the placed chair
            // survives the restart.
            Assert.Contains("coins 19500,", state);
            Assert.Contains("    Chair Backview_200(Clone)", state);
            Assert.DoesNotContain("tutorialMain", state);
        }

        [Fact]
        public void APaidPurchaseInTheTutorialEndsItForGood()
        {
            // Bought in the tutorial's shop: the tutorial ends on the next frame.
            Run(Home.Concat(Pages).Concat(Furniture).Append("click Store ShowShopTab").ToArray());
            // Lets the next purchase go through, as the checks after it show.
            Prime31.IAP.testPaysNextPurchase = true;
            Run("click StoreIAP BuyX2Coins", "wait 0.1");
            Assert.Equal((1, false, false), (GameConstants.TutorialComplete, GameConstants.tutorialOn, Tut.gameObject.activeSelf));
            Assert.True(UIManager.instance.bottomMainPanel.activeSelf && UIManager.instance.topMainPanel.activeSelf);
            Restart();
            // The starter desk is not handed out again after the restart: still one, none
            // unplaced.
            Assert.Contains("Basic Desk_600 x1 (0 unplaced)", Run(Home.Append("state").ToArray()));
            Assert.False(Tut.gameObject.activeSelf);
        }

        [Fact]
        public void APurchaseBoughtBeforeTheHomeSkipsTheStarterDeskAndCoins()
        {
            Run("wait 6", "scene Store add", "wait 1");
            Prime31.IAP.testPaysNextPurchase = true;
            // The store is opened before entering the home, so Home.Skip(1) omits the wait already
            // done.
            string state = Run(new[] { "click StoreIAP BuyUnlockAll", "click Store ExitBuyFurniture" }.Concat(Home.Skip(1)).Append("state").ToArray());
            Assert.Contains("coins 0,", state);
            // Line endings are normalised so an empty furniture list, "furniture: " then a
            // newline, matches on any platform.
            Assert.Contains("furniture: \n", state.Replace("\r", ""));
            Assert.DoesNotContain("Basic Desk_600(Clone)", state);
            Assert.Equal((1, false), (GameConstants.TutorialComplete, Tut.gameObject.activeSelf));
        }

        [Fact]
        public void ASecondPurchaseLeavingTenCoinsKeepsTheTutorialUntilARestartResetsIt()
        {
            Run(Home.Concat(Furniture).Append(Buy("Chair Backview_200")).ToArray());
            // Coins are forced to 310 so the window's 300 leaves 10, too few for the desk's 600.
            GameConstants.Coins = 310;
            Run(Buy("Basic Window_300"));
            // This purchase leaves the tutorial running with its counter at 1 instead of finishing
            // it.
            Assert.Equal((0, true, 1), (GameConstants.TutorialComplete, GameConstants.tutorialOn, Tutorials.tutorialCounter));
            Assert.True(Shown(Tut.tutorialExitButton) && Shown(Tut.blockExitButton));
            Assert.Contains("not enough coins!", Run(Buy("Basic Desk_600")));
            Assert.True(GameConstants.tutorialOn);

            // An unfinished tutorial: the next launch starts afresh.
            Restart();
            string state = Run(Home.Append("state").ToArray());
            // An unfinished tutorial restarts from page 1 with the starter coins and one starter
            // desk again.
            Assert.Contains("coins 20000,", state);
            Assert.Contains("furniture: Basic Desk_600 x1 (0 unplaced)\n", state.Replace("\r", ""));
            Assert.Contains("tutorialPage1", state);
        }
    }
}

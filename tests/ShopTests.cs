/*
 * Exercises the furniture shop, ad-unlocked items, XP levels and level-up rewards by sending text
 * commands through the inherited Run and asserting on the text it returns or on static game fields
 * read directly. Every test starts with OpenShop, so purchases start from the coins and XP the
 * home gives, 20000 coins and 0 XP as the ad test shows. Buy and the Dog constant build the same
 * kind of click command for a shop button found by its itemName. StorePart trims a state dump to
 * its store section so list checks ignore earlier text. Restart is used where progress must
 * outlive a launch.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShopTests : PlayerTest
    {
        /// <summary>
        /// Same command Buy("Dog01_Ad_03") would build; each run counts one ad view toward this
        /// item rather than spending coins.
        /// </summary>
        const string Dog = "click \"BuyFurnitureButton[itemName=Dog01_Ad_03]\" BuyThisFurniture";

        /// <summary>The home with the tutorial ended and the furniture shop open.</summary>
        void OpenShop()
        {
            // Tutorials are disabled before the store opens, so the shop behaves as outside the
            // tutorial; the waits give the menu and home time to load before the next click.
            Run("wait 6", "click MainMenu GoToOneHome", "wait 2", "click Tutorials DisableAllTutorial", "click Store SetActive true", "wait 1");
        }

        /// <summary>
        /// The item name must match a button's itemName exactly, including the price suffix, or the
        /// click finds no button.
        /// </summary>
        static string Buy(string itemName) => "click \"BuyFurnitureButton[itemName=" + itemName + "]\" BuyThisFurniture";

        /// <summary>
        /// Cuts the dump from the first line indented four spaces and starting "Store"; if no such
        /// line exists IndexOf gives -1 and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        static string StorePart(string state) => state.Substring(state.IndexOf("    Store"));

        /// <summary>
        /// Splitting on part yields one more piece than there are non-overlapping matches, so "a X
        /// b X" split on "X" gives 3 pieces and a count of 2.
        /// </summary>
        static int Count(string text, string part) => text.Split(part).Length - 1;

        [Fact]
        public void ShopFillsOneListPerThemeAndShowsOneAtATime()
        {
            OpenShop();
            // The first screen holds the first theme's list only; items from other themes are
            // absent, not just hidden further down.
            string first = StorePart(Run("state"));
            Assert.Contains("Screen 0", first);
            Assert.Contains("itemNameText: \"Basic Window\"", first);
            Assert.DoesNotContain("Dream Bed", first);

            // Going to a page both sets the selected tab ID and swaps the visible list; the Dream
            // Bed here shows a cost text of 4800.
            string dream = StorePart(Run("click Page[pageIndex=3] GotoPage", "state"));
            Assert.Equal("DR_", GameConstants.selectedFurnitureTabID);
            Assert.Contains("itemNameText: \"Dream Bed\"", dream);
            Assert.Contains("itemCostText: \"4800\"", dream);
            Assert.DoesNotContain("Basic Window", dream);

            // Changing category records the index on FurniturePanel and shows that container's
            // list, here an ad item with its counter at 0/3.
            string dogs = StorePart(Run("click FurniturePanel ChangeCategory 17", "state"));
            Assert.Contains("numberOfAdsWatchedText: \"0/3\"", dogs);
            Assert.Contains("itemNameText: \"Pug Dog\"", dogs);
            Assert.DoesNotContain("Dream Bed", dogs);
            Assert.Equal(17, Object.FindObjectOfType<FurniturePanel>().currentContainerIndex);
        }

        [Fact]
        public void BuyingSpendsCoinsAndGivesXpUntilCoinsRunShort()
        {
            OpenShop();
            // Worked numbers: 3000 + 300 + 300 = 3600 coins spent from 20000 leaves 16400, and XP
            // 7200 is twice the coins spent; 7200 lies in the 5000..8000 band of level 4.
            string state = Run(Buy("Dream Bed_3000"), Buy("Basic Window_300"), Buy("Basic Window_300"), "state");
            Assert.Contains("coins 16400, gems 0, XP 7200, XP level 4", state);
            Assert.Contains("Basic Window_300 x2 (2 unplaced)", state);
            Assert.Contains("Dream Bed_3000 x1 (1 unplaced)", state);
            Assert.Contains("ownedCountText: \"Owned x2\"", state);
            Assert.Contains("coinsText: \"16400\"", state);
            Assert.Contains("fbEvent : BD_Dream Bed", state);

            // Pug-Dog takes 10000 of the 16400, leaving 6400, which is less than Bob-the-Cat's
            // 10000, so the second buy is refused and owns nothing.
            string shortOf = Run(Buy("Pug-Dog01_10000"), Buy("Bob-the-Cat01_10000"), "state");
            Assert.Contains("not enough coins!", shortOf);
            Assert.Contains("notEnoughCoinsPanel", shortOf);
            Assert.Contains("coins 6400,", shortOf);
            Assert.Equal(0, GameConstants.instance.GetFurnitureCount("Bob-the-Cat01_10000"));
        }

        [Fact]
        public void AdItemCountsEachAdAndIsGrantedByTheLast()
        {
            OpenShop();
            Run("click FurniturePanel ChangeCategory 17");
            // Each view raises the counter by one; the short wait lets the ad callback arrive
            // before the dump.
            Assert.Contains("numberOfAdsWatchedText: \"1/3\"", Run(Dog, "wait 0.1", "state"));
            Assert.Contains("numberOfAdsWatchedText: \"2/3\"", Run(Dog, "wait 0.1", "state"));
            string granted = Run(Dog, "wait 0.1", "state");
            Assert.Contains("Dog01_Ad_03 x1 (1 unplaced)", granted);
            Assert.Contains("numberOfAdsWatchedText: \"0/3\"", granted);
            Assert.Contains("newFurnitureUnlockedPanel", granted);
            // The third view grants the item and resets the counter, while coins stay at 20000 and
            // XP at 0, so ad items neither cost coins nor give XP.
            Assert.Contains("coins 20000, gems 0, XP 0,", granted);
        }

        [Fact]
        public void LevelUpRewardScreenReopensWhileRewardsArePending()
        {
            OpenShop();
            // Dream Bed gives 6000 XP, taking level 1 to 4: three level-ups, one screen open now
            // and two still counted as pending.
            string opened = Run(Buy("Dream Bed_3000"), "wait 2", "state");
            Assert.Contains("scene XPReward:", opened);
            Assert.Contains("xpSlider: 6000 in 5000..8000", opened);
            Assert.Contains("xpLevelText: \"Level 4\"", opened);
            Assert.Equal(2, GameConstants.RewardAvailableCount);

            // Each exit spends one pending reward and reopens the screen; only the exit made at
            // zero pending leaves it closed.
            Assert.Contains("scene XPReward:", Run("click RewardUI ExitRewards", "wait 2", "state"));
            Assert.Equal(1, GameConstants.RewardAvailableCount);
            Assert.Contains("scene XPReward:", Run("click RewardUI ExitRewards", "wait 2", "state"));
            Assert.Equal(0, GameConstants.RewardAvailableCount);
            Assert.DoesNotContain("scene XPReward:", Run("click RewardUI ExitRewards", "wait 2", "state"));
        }

        [Fact]
        public void XpCheckpointsGiveTheLevelAndTheSliderRange()
        {
            OpenShop();
            var xp = XPRewardsManager.instance;
            // Each tuple is XP, expected level and expected slider bounds; the level is set to the
            // expected value before the call, so the check shows the matching bounds and that the
            // call keeps that level. At 400000 XP, past the top, both bounds are 350000.
            foreach (var (points, level, last, next) in new[] { (999, 1, 0, 1000), (1000, 2, 1000, 2500), (400000, 21, 350000, 350000) })
            {
                GameConstants.XP = points;
                GameConstants.XPLevel = level;
                xp.CalculateXPLevel();
                Assert.Equal((level, last, next), (GameConstants.XPLevel, xp.lastXpCheckpoint, xp.nextXpCheckpoint));
            }
        }

        [Fact]
        public void ALevelUpIsGrantedOnceAndJoinsAnOpenRewardScreen()
        {
            OpenShop();
            Run(Buy("Basic Desk_600"));
            Assert.Equal(1, GameConstants.RewardAvailableCount);
            // Basic Desk gives 1200 XP, reaching level 2 and one pending reward; these clicks show
            // its screen and use up the count.
            Run("click Store XPSliderAdjust", "click Store UpdateCoinsAndGems", "wait 2");
            Assert.Equal(0, GameConstants.RewardAvailableCount);
            Assert.Equal(2, GameConstants.XPLevel);

            // Two more levels while the screen is open: the count rises, no second screen.
            string state = Run(Buy("Dream Bed_3000"), "wait 0.1", "state");
            // Dream Bed adds 6000 to make 7200 XP, level 4: two further level-ups join the count
            // while the dump shows the reward scene only once.
            Assert.Equal(2, GameConstants.RewardAvailableCount);
            Assert.Equal(1, Count(state, "scene XPReward:"));
            Assert.Equal(4, GameConstants.XPLevel);
        }

        [Fact]
        public void RewardsAreBoostersFurnitureOrGemsAndTheCountStopsAtZero()
        {
            OpenShop();
            Run("scene XPReward add", "wait 2");
            // Seeding Unity's random makes the 40 draws repeat between runs, so seeing all three
            // reward kinds does not depend on chance.
            Random.InitState(7);
            var reward = Object.FindObjectOfType<RewardUI>();
            var seen = new System.Collections.Generic.HashSet<RewardUI.ALLRewards>();
            for (int i = 0; i < 40; i++)
            {
                int gems = GameConstants.Gems, boosters = GameConstants.tornado + GameConstants.glove + GameConstants.fireworks;
                int owned = RewardFurniture().Sum(n => GameConstants.instance.GetFurnitureCount(n));
                reward.GetReward();
                seen.Add(reward.currentReward);
                // The scene was added with no reward pending, and the count stays at zero after
                // every draw instead of going negative.
                Assert.Equal(0, GameConstants.RewardAvailableCount);
                if (reward.currentReward == RewardUI.ALLRewards.Gems)
                {
                    // A gem reward adds 30 to 49 gems and the label shows exactly the amount
                    // added.
                    Assert.InRange(GameConstants.Gems - gems, 30, 49);
                    Assert.Equal((GameConstants.Gems - gems).ToString(), reward.gemsReceivedCountText.text);
                }
                else if (reward.currentReward == RewardUI.ALLRewards.Boosters)
                    Assert.Equal(boosters + 1, GameConstants.tornado + GameConstants.glove + GameConstants.fireworks);
                else
                    Assert.Equal(owned + 1, RewardFurniture().Sum(n => GameConstants.instance.GetFurnitureCount(n)));
            }
            Assert.Equal(3, seen.Count);
        }

        /// <summary>
        /// Rewarded furniture is read from the catalogue as every item whose name ends in
        /// "_unlock", so the furniture branch checks the sum over all of them.
        /// </summary>
        static System.Collections.Generic.IEnumerable<string> RewardFurniture() =>
            Scenes.Catalogue.Select(i => i.itemName).Where(n => n.EndsWith("_unlock"));

        [Fact]
        public void AdProgressIsKeptAndTheGrantedItemTakesNoFurtherAds()
        {
            OpenShop();
            Run(Dog, "wait 0.1");
            // The single view made before the restart must still show as 1/3 after it.
            Restart();
            OpenShop();
            Run("click FurniturePanel ChangeCategory 17");
            Assert.Contains("numberOfAdsWatchedText: \"1/3\"", Run("state"));
            Run(Dog, "wait 0.1", Dog, "wait 0.1");
            // After the granting view nothing is left pending for purchase, so the next rewarded
            // view is not credited to the dog.
            Assert.Null(GameRoom.instance.currentFurnitureToBuy);

            // The watch-ad button's next view pays gems; the item's count stays reset.
            string state = Run("click DontDestroy showRewardedAdVideo", "wait 0.1", "state");
            // That view pays 15 gems to the watch-ad panel, whose own counter moves on, while the
            // dog's counter stays at 0/3 and its count at 1.
            Assert.Contains("gems 15,", state);
            Assert.Contains("watchAdPanelText: \"2 / 3\"", state);
            Assert.Contains("numberOfAdsWatchedText: \"0/3\"", state);
            Assert.Equal(1, GameConstants.instance.GetFurnitureCount("Dog01_Ad_03"));
        }

        [Fact]
        public void ReopeningTheShopKeepsOneButtonPerItem()
        {
            OpenShop();
            Run("click Store ExitBuyFurniture", "click Store SetActive true", "wait 1");
            // Closing and reopening must not add buttons: the count of buttons equals the
            // catalogue size.
            Assert.Equal(Scenes.Catalogue.Count, Scenes.AllComponents().OfType<BuyFurnitureButton>().Count());
            // The reopened shop asks for rewarded ads again.
            Assert.Contains("requesting ad", Run("wait 7"));
        }

        [Fact]
        public void StoreSceneOpensOnTheGemsTabAndUnloadsOnExit()
        {
            OpenShop();
            Run("click Store ExitBuyFurniture");
            // Loaded as its own scene, the store opens on the shop panel with no furniture panel;
            // exiting then unloads that scene.
            string state = Run("scene Store add", "wait 1", "state");
            string storeScene = state.Substring(state.IndexOf("scene Store:"));
            Assert.Contains("shopPanel", storeScene);
            Assert.DoesNotContain("furniturePanel", storeScene);
            Assert.DoesNotContain("scene Store:", Run("click Store ExitBuyFurniture", "wait 1", "state"));
        }

        [Fact]
        public void UnlockAllMakesEveryItemFreeAndAdItemsBuyable()
        {
            OpenShop();
            // Set before the purchase click, so the unlock-all purchase that follows goes through,
            // as the later checks show.
            Prime31.IAP.testPaysNextPurchase = true;
            Run("click Store ExitBuyFurniture", "scene Store add", "wait 1", "click StoreIAP BuyUnlockAll", "wait 1", "click Store ExitBuyFurniture", "wait 1", "click Store SetActive true");
            // After unlocking, the ad item is bought by one click at no cost and no rewarded ad is
            // shown, with coins still at 20000.
            string state = Run("click FurniturePanel ChangeCategory 17", Dog, "wait 0.1", "state");
            Assert.Contains("itemCostText: \"Free\"", state);
            Assert.DoesNotContain("watchVideoButton", state);
            Assert.Contains("Dog01_Ad_03 x1", state);
            Assert.Contains("coins 20000,", state);
            Assert.DoesNotContain("shows ad 'rewarded'", state);
        }
    }
}

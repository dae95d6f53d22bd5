/*
 * Drives the game through the test harness's Run commands (clicks, waits, pause, resume, restarts)
 * and checks the printed state, the log output and PlayerPrefs for rewarded and interstitial ads,
 * the in-app store, the special deals and the countdown timers. Most tests begin at Home. Some
 * then use Away to move a saved timestamp back before a resume or Restart, so the timers' catch-up
 * runs on the shifted time. A paid purchase needs Prime31.IAP.testPaysNextPurchase set before each
 * click; without it the store reports the purchase as unpaid.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Ads, the in-app store, the deals and the timers.</summary>
    public class AdsTests : PlayerTest
    {
        /// <summary>
        /// Waits out the launch, opens the home, turns all tutorials off and shows the top bar,
        /// then returns the joined output. Later steps therefore run with no tutorial active.
        /// </summary>
        string Home() => Run("wait 6", "click MainMenu GoToOneHome", "wait 2", "click Tutorials DisableAllTutorial", "click UIManager ShowTopMainBar");

        /// <summary>
        /// Counts occurrences of a literal substring, for example Count("ab ab", "ab") is 2.
        /// Regex.Escape stops the '[' and '.' in log lines such as "[AdMob] shows interstitial"
        /// from being read as pattern syntax.
        /// </summary>
        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        /// <summary>Moves a saved timestamp back, as if the game had been away that long.</summary>
        static void Away(string key, int seconds)
        {
            // The key holds a DateTime in ToBinary form, written as a decimal string. Taking
            // seconds off and writing it back makes the next read see that much more elapsed time.
            // The key must already be saved: an empty value makes Convert.ToInt64 throw.
            DateTime at = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(key)));
            PlayerPrefs.SetString(key, at.AddSeconds(-seconds).ToBinary().ToString());
        }

        [Fact]
        public void RewardedAdsGiveGemsAndTheThirdStartsTheCooldown()
        {
            Home();
            // One view pays 15 gems and leaves 2 of the 3 views.
            string state = Run("click DontDestroy showRewardedAdVideo", "state");
            Assert.Contains("gems 15", state);
            Assert.Contains("watchAdPanelText: \"2 / 3\"", state);
            // The third view starts a one-day cooldown of 86400 s. The 86390–86399 range allows
            // for the seconds that pass before the check.
            state = Run("click DontDestroy showRewardedAdVideo", "click DontDestroy showRewardedAdVideo", "wait 2", "state");
            Assert.Contains("watchAdPanelText: \"0 / 3\"", state);
            Assert.InRange(CountDownTimer2.instance.counterValue, 86390, 86399);
            // A fourth view during the cooldown still pays but does not restart it.
            state = Run("click DontDestroy showRewardedAdVideo", "state");
            // Four views at 15 gems each make 60.
            Assert.Contains("gems 60", state);
            Assert.InRange(CountDownTimer2.instance.counterValue, 86390, 86399);
            // Moving the cooldown's start back a full day ends it on resume: the buffer reads 0,
            // the panel refills to 3 / 3, and the next view takes it to 2 / 3 again.
            Away("sysStringwatchadbuffer", 86400);
            Run("resume");
            Assert.Equal(0, PlayerPrefs.GetInt("watchadtimerbuffer"));
            Assert.Contains("watchAdPanelText: \"3 / 3\"", Run("state"));
            Assert.Contains("watchAdPanelText: \"2 / 3\"", Run("click DontDestroy showRewardedAdVideo", "state"));
        }

        [Fact]
        public void InterstitialsFromTheThirdLaunchOneAdACallAndTheBannerUntilAdsAreRemoved()
        {
            Home();
            // The first launch shows no gamelaunch ad even when asked, and the second only loads
            // the banner. The third launch shows the gamelaunch ad once during its wait, and each
            // later call shows exactly one more.
            Assert.DoesNotContain("gamelaunch", Run("click DontDestroy ShowADInterstitialAd", "wait 1"));
            Assert.Contains("[Unity Ads] banner 'banner' loaded", Restart());
            string third = Restart() + Run("wait 6");
            Assert.Equal(1, Count(third, "shows ad 'gamelaunch'"));
            Assert.Equal(1, Count(Run("click DontDestroy ShowADInterstitialAd", "wait 1"), "shows ad 'gamelaunch'"));
            Assert.Contains("[Unity Ads] banner hidden", Run("click DontDestroy DestroyBanner"));
            // With purchasednoads set, a restart shows neither the banner nor an interstitial,
            // even when one is asked for directly.
            PlayerPrefs.SetInt("purchasednoads", 1);
            string noAds = Restart() + Run("wait 6", "click DontDestroy ShowADInterstitialAd", "wait 1");
            Assert.DoesNotContain("banner", noAds);
            Assert.DoesNotContain("interstitial", noAds);
        }

        [Fact]
        public void AFilledAdMobInterstitialIsTheOnlyAdShown()
        {
            Home();
            // Home plus this Restart make the next Restart the third launch, where interstitials
            // begin.
            Restart();
            try
            {
                // With AdMob's test fill on, its interstitial must be the one ad shown: neither
                // the Audience Network interstitial nor the Unity gamelaunch ad appears.
                Prime31.AdMob.testFill = true;
                string third = Restart() + Run("wait 6");
                Assert.Equal(1, Count(third, "[AdMob] shows interstitial"));
                Assert.DoesNotContain("[Audience Network] interstitial", third);
                Assert.DoesNotContain("gamelaunch", third);
            }
            finally
            {
                Prime31.AdMob.testFill = false;
                // New interstitial and rewarded requests are made after the flag is cleared, so
                // later tests start from requests made without the test fill.
                Run(() => { Prime31.AdMob.requestInterstitial("", ""); Prime31.AdMob.requestRewardBasedAd("", ""); });
            }
        }

        StoreIAP MakeStoreIAP()
        {
            StoreIAP iap = null;
            Run(() =>
            {
                // Built inside Run, as every scene change is, and read back once Run returns.
                iap = Scenes.Make("StoreIAP", null, typeof(Canvas), typeof(StoreIAP)).GetComponent<StoreIAP>();
                Scenes.Placeholders(iap.gameObject);
            });
            return iap;
        }

        /// <summary>
        /// The first seven entries are the gem packs, and index i pairs with gems[i] in the paid
        /// test. The last three are the remove-ads, double-coins and unlock-all buttons.
        /// </summary>
        static readonly string[] storeButtons = { "homedesigndreams100gems", "homedesigndreams325gems", "homedesigndreams550gems", "homedesigndreams1100gems",
            "homedesigndreams2400gems", "homedesigndreams6000gems", "homedesigndreams12500gems", "removeAdsClick", "BuyX2Coins", "BuyUnlockAll" };

        [Fact]
        public void EveryStoreButtonIsRefusedUnpaid()
        {
            Home();
            StoreIAP iap = MakeStoreIAP();
            foreach (string button in storeButtons)
            {
                // An unpaid click is logged as unpaid and must leave the wait popup hidden.
                Assert.Contains(": unpaid", Run("click StoreIAP " + button));
                Assert.False(iap.storewaitPopUp.activeSelf);
            }
            // Restore with nothing bought and ConsumeIAP both fail. The state then shows that no
            // gems and no purchase flags were granted.
            Assert.Contains("nothing to restore", Run("click StoreIAP Restoreclick"));
            Assert.False(iap.storewaitPopUp.activeSelf);
            Assert.Contains("consume Failed!", Run("click StoreIAP ConsumeIAP"));
            string state = Run("state");
            Assert.Contains("gems 0", state);
            Assert.Contains("purchases: no ads 0, x2 coins 0, unlock all 0", state);
        }

        [Fact]
        public void PaidStoreProductsGrantWhatTheySay()
        {
            Home();
            MakeStoreIAP();
            // Amounts granted per pack, which need not match the button name: the 550 pack grants
            // 500 and the 1100 pack grants 1200.
            int[] gems = { 100, 325, 500, 1200, 2500, 6500, 14000 };
            int total = 0;
            for (int i = 0; i < gems.Length; i++)
            {
                Prime31.IAP.testPaysNextPurchase = true;
                string output = Run("click StoreIAP " + storeButtons[i]);
                // Running total, for example 100 + 325 = 425 after the second pack.
                total += gems[i];
                Assert.Equal(total, GameConstants.Gems);
                // Every gem pack but the smallest also removes the ads.
                Assert.Equal(i == 0 ? 0 : 1, PlayerPrefs.GetInt("purchasednoads"));
                Assert.Equal(i == 0 ? 0 : 1, Count(output, "[Unity Ads] banner hidden"));
            }
            // Cleared so that the remove-ads button's own effect and its popup can be seen.
            PlayerPrefs.SetInt("purchasednoads", 0);
            Prime31.IAP.testPaysNextPurchase = true;
            Assert.Contains("youPurchasedNoAdsPopup", Run("click StoreIAP removeAdsClick", "state"));
            Assert.Equal(1, PlayerPrefs.GetInt("purchasednoads"));
            Prime31.IAP.testPaysNextPurchase = true;
            Run("click StoreIAP BuyX2Coins");
            Prime31.IAP.testPaysNextPurchase = true;
            Run("click StoreIAP BuyUnlockAll");
            Assert.Contains("purchases: no ads 1, x2 coins 1, unlock all 1", Run("state"));
        }

        [Fact]
        public void SpecialDealPopupShowsItsDealAndItsCloseStartsTheDealTimers()
        {
            Home();
            // The first offer is deal1. An unpaid starter pack leaves the wait popup hidden.
            string state = Run("scene SpecialDeal add", "state");
            Assert.Contains("deal1", state);
            Assert.Contains("unpaid", Run("click SpecialDeal starterpackClick"));
            Assert.False(SpecialDeal.instance.storewaitPopUp.activeSelf);
            // The deals button is hidden first so that the close can be seen showing it again. The
            // close starts two countdowns, of one day and two days, and sets the close-once flag.
            Run("click dealsButton SetActive false", "click SpecialDeal specialDealPopupClose", "wait 2");
            Assert.True(UIManager.instance.dealsButton.activeSelf);
            Assert.DoesNotContain("scene SpecialDeal:", Run("state"));
            Assert.InRange(CountDownTimerRoom2.instance.counterValue, 86390, 86399);
            Assert.InRange(CountDownTimerRoom3.instance.counterValue, 172790, 172799);
            Assert.Equal(1, PlayerPrefs.GetInt("specialdealoffercloseonce"));
            Restart();
            // The next launch shows the running deal; closing it while it runs changes nothing.
            Assert.Contains("deal1", Run("wait 6", "click MainMenu GoToOneHome", "wait 2", "scene SpecialDeal add", "state"));
            Run("click SpecialDeal specialDealPopupClose", "wait 1");
            // After the restart the countdown kept running: the 86398 upper bound shows it was not
            // restarted at the full day.
            Assert.InRange(CountDownTimerRoom2.instance.counterValue, 86380, 86398);
            Assert.Equal(1, PlayerPrefs.GetInt("specialdealoffercloseonce"));
        }

        [Fact]
        public void EventDealCountdownsEndLettingTheNextEventDealBeOffered()
        {
            Home();
            // With the Christmas flag on, the popup offers the event deal5 instead of deal1.
            PlayerPrefs.SetInt("showchristmasdeal", 1);
            Restart();
            Run("wait 6", "click MainMenu GoToOneHome", "wait 2");
            Assert.Contains("deal5", Run("scene SpecialDeal add", "state"));
            Run("click SpecialDeal specialDealPopupClose", "wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("specialdealoffercloseoncechristmas"));
            Assert.Equal(1, PlayerPrefs.GetInt("specialdealofferonetimechristmas"));
            Assert.Contains("eventDeal5", Run("scene SpecialDeals add", "state"));
            // Ending the Christmas countdown by a day's shift clears the one-time flag, so the
            // next popup offers deal6 and the close count reaches 2.
            Away("sysStringspecialtwofoodchristmas", 86400);
            Run("pause", "resume");
            Assert.Equal(0, PlayerPrefs.GetInt("specialdealofferonetimechristmas"));
            Assert.Contains("deal6", Run("scene SpecialDeal add", "state"));
            Run("click SpecialDeal specialDealPopupClose", "wait 1");
            Assert.Equal(2, PlayerPrefs.GetInt("specialdealoffercloseoncechristmas"));
            Assert.Contains("eventDeal6", Run("scene SpecialDeals add", "state"));
        }

        [Fact]
        public void DealsScreenHidesBoughtSubDealsAndExitStartsTheCountdown()
        {
            Home();
            // The deals button is hidden first so that Exit can be seen restoring it.
            string state = Run("click dealsButton SetActive false", "scene SpecialDeals add", "state");
            Assert.Contains("BuyDeal1_1", state);
            Assert.Contains("BuyDeal2_1", state);
            // An unpaid sub-deal grants nothing.
            Assert.Contains("unpaid", Run("click SpecialDealsUI BuyDeal2_1"));
            Assert.Equal(0, GameConstants.Gems);
            Prime31.IAP.testPaysNextPurchase = true;
            // The paid starter pack grants 500 gems and 25000 coins and names itself in the
            // confirmation.
            Run("click SpecialDealsUI BuyDeal1_1");
            Assert.Equal(500, GameConstants.Gems);
            Assert.Equal(25000, GameConstants.Coins);
            Assert.Contains("confirmationText: \"Starter Pack\"", Run("state"));
            Run("click SpecialDealsUI Exit", "wait 2");
            Assert.True(UIManager.instance.dealsButton.activeSelf);
            Assert.InRange(CountDownTimerRoom2.instance.counterValue, 86390, 86399);
            Assert.InRange(CountDownTimerRoom3.instance.counterValue, 172790, 172799);
            // A bought sub-deal is no longer listed, while the unbought one stays.
            state = Run("scene SpecialDeals add", "state");
            Assert.DoesNotContain("BuyDeal1_1", state);
            Assert.Contains("BuyDeal2_1", state);
            // Leaving again while the countdown runs does not restart it.
            Run("click SpecialDealsUI Exit");
            Assert.InRange(CountDownTimerRoom2.instance.counterValue, 86380, 86398);
        }

        [Fact]
        public void TimersCatchUpOnTimeAway()
        {
            Home();
            Run("scene SpecialDeal add", "click SpecialDeal specialDealPopupClose", "wait 10");
            // About 86400 minus the 10 waited seconds, with a few seconds of slack.
            Assert.InRange(PlayerPrefs.GetInt("specialfoodtimer"), 86385, 86391);
            Run("pause");
            // The Specialfood stamp drives the Room2 countdown and the specialtwofood stamp drives
            // Room3: 86390 - 3600 ≈ 82790 and 172790 - 100000 ≈ 72790.
            Away("sysStringSpecialfood", 3600);
            Away("sysStringspecialtwofood", 100000);
            Run("resume");
            Assert.InRange(CountDownTimerRoom2.instance.counterValue, 82785, 82791);
            Assert.InRange(CountDownTimerRoom3.instance.counterValue, 72785, 72791);
            // Away longer than the countdown: it ends at 0, not below.
            Away("sysStringspecialtwofood", 100000);
            Restart();
            Assert.Equal(0, PlayerPrefs.GetInt("specialtwofoodtimer"));
            Assert.InRange(PlayerPrefs.GetInt("specialfoodtimer"), 82780, 82791);
        }

        [Fact]
        public void LivesRefillEveryHalfHourAndCatchUpWhileAway()
        {
            // A fresh player has five lives.
            Assert.Contains("livesCountText: \"5\"", Home() + Run("state"));
            // Dropping to 3 starts the half-hour refill, so two seconds later the timer reads 29 :
            // 5x.
            GameConstants.lifes = 3;
            string state = Run("wait 2", "state");
            Assert.Contains("livesCountText: \"3\"", state);
            Assert.Contains("livesTimerText: \"29 : 5", state);
            // The focus lost and back without a pause: the countdown ran on, so a second that
            // passed while it counted is not taken off again.
            int counted = CountDownTimer1.instance.counterValue;
            // Real time runs 1.1 s ahead of the counter, so a second counted twice would show as
            // counted - 2.
            Thread.Sleep(1100);
            Run("wait 1");
            Run(() => { Engine.ApplicationFocus(false); Engine.ApplicationFocus(true); });
            Assert.Equal(counted - 1, CountDownTimer1.instance.counterValue);
            // Waiting 1805 s passes one 1800 s refill: one life is added and the timer starts
            // again near 29 : 5x.
            state = Run("wait 1805", "state");
            Assert.Contains("livesCountText: \"4\"", state);
            Assert.Contains("livesTimerText: \"29 : 5", state);
            Run("pause");
            // 4000 s away covers two 1800 s refills; from 4 lives the state reads 5.
            Away("sysStringlifesbuffer", 4000);
            Run("resume");
            state = Run("state");
            Assert.Contains("lives 5,", state);
        }
    }
}

/*
 * Builds the two deal scenes by hand: objects are made with Make and Add, assigned to the deal
 * scripts' fields and given their first active states, and Placeholders finishes each root.
 * BuildSpecialDeal fills SpecialDeal's panel fields by reflection, using each object's name as the
 * field name. BuildSpecialDeals fills SpecialDealsUI's panel and button arrays and SpecialDeals'
 * skip keys from one loop. Index n-1 of each array is deal n, so the arrays stay aligned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The special deal popup: SpecialDeal with its ten deal panels (the regular deals 1-4, the
        /// event deals 5-10) and their sub-deal buttons, the store wait popup and the purchase popups.
        /// As authored, the panel shows the first deal with every sub-deal.
        /// </summary>
        static void BuildSpecialDeal()
        {
            SpecialDeal deal = Make("SpecialDeal", null, typeof(Canvas), typeof(SpecialDeal)).GetComponent<SpecialDeal>();
            deal.storePanel = Make("storePanel", deal.transform);
            // Row i holds the button names of panel deal(i+1), so the ten rows make ten panels.
            string[][] buttons =
            {
                new[] { "starterpackClick", "bestdealpackClick" }, new[] { "starterpack50offClick", "bestdeal50offClick" },
                new[] { "awesomedealClick" }, new[] { "specialdealClick" },
                new[] { "boosterSampling50OffClick", "heartForever50OffClick" }, new[] { "eve50OffDealClick", "premiumChristmas50OffDealClick" },
                new[] { "bestGem50OffDealClick", "gemsUnlimitedLives50OffDealClick" }, new[] { "boosterSamplingClick", "heartForeverClick" },
                new[] { "eveDealClick", "premiumChristmasDealClick" }, new[] { "bestGemDealClick", "gemsUnlimitedLivesDealClick" },
            };
            for (int i = 0; i < buttons.Length; i++)
            {
                GameObject panel = Make("deal" + (i + 1), deal.storePanel.transform);
                // Only deal1 starts shown, as the class comment describes.
                panel.SetActive(i == 0);
                // The field is found by the panel's name, so SpecialDeal needs public fields deal1
                // to deal10.
                typeof(SpecialDeal).GetField(panel.name).SetValue(deal, panel);
                for (int j = 0; j < buttons[i].Length; j++)
                {
                    // Deals 2, 8, 9 and 10 keep each sub-deal in its own object: deal21/deal22, deal81/deal82, ...
                    GameObject sub = panel;
                    if (new[] { 2, 8, 9, 10 }.Contains(i + 1))
                        typeof(SpecialDeal).GetField(panel.name + (j + 1)).SetValue(deal, sub = Make(panel.name + (j + 1), panel.transform));
                    Make(buttons[i][j], sub.transform, typeof(Image), typeof(Button));
                }
            }
            Make("specialDealPopupClose", deal.storePanel.transform, typeof(Image), typeof(Button));
            deal.storewaitPopUp = Make("storewaitPopUp", deal.transform);
            deal.youReceivedGemsPopup = Make("youReceivedGemsPopup", deal.transform);
            deal.youPurchasedNoAdsPopup = Make("youPurchasedNoAdsPopup", deal.transform);
            deal.purchaseText = Make("purchaseText", deal.youPurchasedNoAdsPopup.transform, typeof(Text), typeof(I2.Loc.Localize)).GetComponent<Text>();
            // The popups are hidden only after their children are made.
            foreach (GameObject popup in new[] { deal.storewaitPopUp, deal.youReceivedGemsPopup, deal.youPurchasedNoAdsPopup })
                popup.SetActive(false);
            Placeholders(deal.gameObject);
        }

        /// <summary>
        /// The deals screen: SpecialDealsUI with the four regular and six event deal panels, each with
        /// its two sub-deal buttons (BuyDeal1_N, BuyDeal2_N), and SpecialDeals with the same deals'
        /// skip keys ("deal1_N", "deal2_N": the keys BuyDeal1_N and BuyDeal2_N set).
        /// </summary>
        static void BuildSpecialDeals()
        {
            GameObject canvas = Make("SpecialDeals", null, typeof(Canvas));
            SpecialDeals schedule = canvas.AddComponent<SpecialDeals>();
            SpecialDealsUI ui = Add<SpecialDealsUI>(canvas.transform);
            ui.mainPanel = Make("mainPanel", ui.transform);
            GameObject[] panels = new GameObject[10];
            SubDeals[] subs = new SubDeals[10];
            SpecialDeals.Deal[] keys = new SpecialDeals.Deal[10];
            for (int n = 1; n <= 10; n++)
            {
                // The numbering runs on past the regular deals, so the panels are deal1 to deal4
                // and then eventDeal5 to eventDeal10.
                panels[n - 1] = Make((n <= 4 ? "deal" : "eventDeal") + n, ui.mainPanel.transform);
                // Each panel gets the two buttons BuyDeal1_n and BuyDeal2_n, stored in that order
                // as its sub-deals.
                subs[n - 1] = new SubDeals { subDeals = new[] { 1, 2 }.Select(k => Make("BuyDeal" + k + "_" + n, panels[n - 1].transform, typeof(Image), typeof(Button))).ToArray() };
                // The keys deal1_n and deal2_n line up with the buttons BuyDeal1_n and BuyDeal2_n.
                keys[n - 1] = new SpecialDeals.Deal { conditionForSkippingThisDeal = new[] { "deal1_" + n, "deal2_" + n } };
            }
            // Take(4) and Skip(4) split the panels, sub-deals and keys the same way, so regular
            // deal n and event deal n share an index across all three arrays.
            ui.deals = panels.Take(4).ToArray();
            ui.eventDeals = panels.Skip(4).ToArray();
            ui.subDeals = subs.Take(4).ToArray();
            ui.subEventDeals = subs.Skip(4).ToArray();
            schedule.allDeals = keys.Take(4).ToArray();
            schedule.eventDeals = keys.Skip(4).ToArray();
            Make("Exit", ui.mainPanel.transform, typeof(Image), typeof(Button));
            ui.confirmationPanel = Make("confirmationPanel", ui.transform);
            ui.confirmationText = Make("confirmationText", ui.confirmationPanel.transform, typeof(Text), typeof(I2.Loc.Localize)).GetComponent<Text>();
            // The confirmation panel and the store wait popup start hidden.
            ui.confirmationPanel.SetActive(false);
            ui.storeWaitPopup = Make("storeWaitPopup", ui.transform);
            ui.storeWaitPopup.SetActive(false);
            Placeholders(canvas);
        }
    }
}

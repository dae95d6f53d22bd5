/*
 * Builds the shop's object tree, its furniture button prefab, the standalone Store scene and the
 * level-up reward screen. MakeStore makes the Store with its top panel, a furniture panel with one
 * tab and one scrolling list per ItemType value, the in-app store panel and the new-furniture
 * panel, and returns the Store to its caller. BuildStore places it on its own canvas, and
 * BuildXPReward builds RewardUI separately. Each builder ends with Placeholders so the remaining
 * unset engine references get blanks.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The shop: the top panel (coins, gems, XP slider and level), the furniture tab with a
        /// tab button and a list per theme (screen, viewport, content) and the button prefab, the
        /// gems tab with the in-app store, and the new-furniture panel.
        /// </summary>
        static Store MakeStore(Transform parent)
        {
            Store store = Add<Store>(parent);
            // An Image on the Store's own object, beneath every child panel.
            store.gameObject.AddComponent<Image>();
            store.topMainPanel = Make("topMainPanel", store.transform).GetComponent<RectTransform>();
            Transform top = store.topMainPanel;
            store.coinsText = Add<Text>(top, "coinsText");
            store.gemsText = Add<Text>(top, "gemsText");
            store.xpSlider = Add<Slider>(top, "xpSlider");
            store.xpLevelText = Add<Text>(top, "xpLevelText");
            // The XP level text carries a Localize component.
            store.xpLevelText.gameObject.AddComponent<Localize>();
            store.furnitureButton = Add<Button>(top, "furnitureButton");
            store.shopButton = Add<Button>(top, "shopButton");

            FurniturePanel panel = Add<FurniturePanel>(store.transform, "furniturePanel");
            store.furniturePanel = panel.gameObject;
            Transform tabs = Make("tabs", panel.transform).transform;
            panel.pManager = Add<PaginationManager>(panel.transform, "pages");
            // The count of ItemType values sets the number of tabs, screens and containers. For
            // example, four values give Page 0 to Page 3, Screen 0 to Screen 3 and a
            // buttonContainers array of length 4, and index i of each refers to the same theme.
            int themes = System.Enum.GetValues(typeof(ItemInfo.ItemType)).Length;
            panel.buttonContainers = new Transform[themes];
            for (int i = 0; i < themes; i++)
            {
                Page page = Make("Page " + i, tabs, typeof(Button), typeof(Page)).GetComponent<Page>();
                page.pageIndex = i;
                // Every tab shares the one PaginationManager, which the tab drives to its
                // pageIndex.
                page.pManager = panel.pManager;
                GameObject screen = Make("Screen " + i, panel.pManager.transform);
                // Each screen is built as Screen i, then Viewport, then Content, and the Content
                // transform is where the buttons of theme i go.
                panel.buttonContainers[i] = Make("Content", Make("Viewport", screen.transform).transform).transform;
                // Hidden until the panel's GotoPage shows the first one, so the buttons' OnEnable
                // (the tutorial's highlight) runs after PopulateButtons has set them up.
                screen.SetActive(false);
            }
            // The prefab is stored on the panel only; unlike BoosterButton it is not registered
            // with Content.
            panel.furnitureButtonPrefab = FurnitureButtonPrefab();

            // The in-app store has a Canvas of its own on its object.
            StoreIAP iap = Make("shopPanel", store.transform, typeof(Canvas), typeof(StoreIAP)).GetComponent<StoreIAP>();
            store.shopPanel = iap.gameObject;
            iap.receivedCoinsText = Add<Text>(iap.transform, "receivedCoinsText");
            // These three popup fields are created if unset and start hidden.
            Hidden(iap, iap.transform, "storewaitPopUp", "youReceivedGemsPopup", "youPurchasedNoAdsPopup");
            store.newFurnitureUnlockedPanel = Make("newFurnitureUnlockedPanel", store.transform);
            // Stays hidden until a new item is unlocked.
            store.newFurnitureUnlockedPanel.SetActive(false);
            return store;
        }

        /// <summary>One shop entry: name, price, picture, owned count, buy and watch-ad buttons.</summary>
        static GameObject FurnitureButtonPrefab()
        {
            GameObject go = Engine.CreatePrefab("BuyFurnitureButton");
            BuyFurnitureButton b = go.AddComponent<BuyFurnitureButton>();
            b.itemNameText = Add<Text>(go.transform, "itemNameText");
            b.itemNameText.gameObject.AddComponent<Localize>();
            b.itemCostText = Add<Text>(go.transform, "itemCostText");
            b.itemImage = Add<Image>(go.transform, "itemImage");
            // The Animator goes on the picture's object, not on the button root.
            b.anime = b.itemImage.gameObject.AddComponent<Animator>();
            b.ownedCountText = Add<Text>(go.transform, "ownedCountText");
            b.buyButton = Make("buyButton", go.transform, typeof(Button));
            b.watchVideoButton = Make("watchVideoButton", go.transform, typeof(Button));
            // Starts hidden. Because numberOfAdsWatchedText is its child, the count hides and
            // shows with it.
            b.watchVideoButton.SetActive(false);
            b.numberOfAdsWatchedText = Add<Text>(b.watchVideoButton.transform, "numberOfAdsWatchedText");
            b.adNotAvailable = Make("adNotAvailable", go.transform);
            // Starts hidden, beside the buy button.
            b.adNotAvailable.SetActive(false);
            Placeholders(go);
            return go;
        }

        /// <summary>The "Store" scene: the shop on its own canvas, opened over another screen.</summary>
        static void BuildStore()
        {
            GameObject canvas = Make("Canvas", null, typeof(Canvas));
            // The returned Store is not kept here; Placeholders then covers the whole canvas.
            MakeStore(canvas.transform);
            Placeholders(canvas);
        }

        /// <summary>The level-up reward screen: the chest, one panel per reward kind, collect.</summary>
        static void BuildXPReward()
        {
            // The Canvas and RewardUI share the root object, so every panel below is a child of
            // the reward screen.
            RewardUI reward = Make("RewardUI", null, typeof(Canvas), typeof(RewardUI)).GetComponent<RewardUI>();
            reward.chest = Make("chest", reward.transform);
            reward.particles = Make("particles", reward.transform);
            // The particles and the collect button start hidden, while the chest and the reward
            // panels start active.
            reward.particles.SetActive(false);
            reward.gemsReceivedPanel = Make("gemsReceivedPanel", reward.transform);
            reward.gemsReceivedCountText = Add<Text>(reward.gemsReceivedPanel.transform, "gemsReceivedCountText");
            reward.tornadoReceivedPanel = Make("tornadoReceivedPanel", reward.transform);
            reward.gloveReceivedPanel = Make("gloveReceivedPanel", reward.transform);
            reward.fireworksReceivedPanel = Make("fireworksReceivedPanel", reward.transform);
            reward.furnitureReceivedPanel = Make("furnitureReceivedPanel", reward.transform);
            reward.furnitureImage = Add<Image>(reward.furnitureReceivedPanel.transform, "furnitureImage");
            reward.collectButton = Make("collectButton", reward.transform, typeof(Button));
            reward.collectButton.SetActive(false);
            Placeholders(reward.gameObject);
        }
    }
}

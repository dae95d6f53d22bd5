/*
 * Builds a shop of furniture buttons, one for each inventory item whose type it knows, sorted into
 * per-category containers, and lets the player switch categories or leave the shop. On Start it
 * walks ItemInventory.instance.allItems once. For each item it clones the button prefab under the
 * container for that item's type, copies in the name, cost, reward, label and sprite, and calls
 * UpdateItem. Items with a positive ad count become ad-unlocked, and their cost field then holds
 * the number of ads instead of a price. While the panel is active, a repeating timer asks the
 * DontDestroy singleton for a rewarded ad; ExitBuyFurniture switches GameRoom to room selection
 * and hides the panel.
 */
using UnityEngine;

/// <summary>
/// Driven by Unity messages (Start, OnEnable, OnDisable) and by public methods that UI events or
/// other scripts can call; every field it holds is a public inspector field.
/// </summary>
public class FurniturePanel : MonoBehaviour
{
    /// <summary>
    /// Cloned once per shown item. It must carry a BuyFurnitureButton on its root object, because
    /// the GetComponent result on the clone is used without a null check and every assignment after
    /// it would throw if the component were absent.
    /// </summary>
    public GameObject furnitureButtonPrefab;
    /// <summary>
    /// Category containers, indexed by the fixed order in PopulateButtons: 0 for BLUE_DRUMMER
    /// through 25 for ROOM26. An item whose type maps past the array's end throws
    /// IndexOutOfRangeException and stops the rest of the loop. ChangeCategory toggles each entry's
    /// grandparent, so every container must sit at least two levels below the root.
    /// </summary>
    public Transform[] buttonContainers;
    /// <summary>
    /// Last index passed to ChangeCategory; nothing else in this class reads it, and it is stored
    /// without a range check.
    /// </summary>
    public int currentContainerIndex;
    /// <summary>
    /// Pagination control from the UI Extensions package; GotoPage sends it back to its first
    /// screen.
    /// </summary>
    public UnityEngine.UI.Extensions.PaginationManager pManager;
    // Start is called before the first frame update

    private void Start()
    {
        // Start runs only once in the component's lifetime, so the buttons are built a single time
        // even when the panel is hidden and shown again.
        PopulateButtons();
        // Waits 0.2 seconds of scaled game time, so the page jump runs on a later frame than the
        // one in which PopulateButtons added the buttons; with Time.timeScale at 0 the call would
        // wait until time runs again.
        Invoke("GotoPage", 0.2f);
    }
    /// <summary>
    /// Asks for a rewarded ad one second after each enable and then every seven seconds while the
    /// panel is shown. This keeps an ad requested for the ad-unlock buttons. The string name has
    /// the same rename risk as the Invoke in Start.
    /// </summary>
    void OnEnable()
    {
        // Each enable schedules exactly one repeating call, and OnDisable cancels it by the same
        // name, so repeated show and hide cycles do not stack several timers.
        InvokeRepeating("RequestRewardedAd", 1f, 7f);
    }
    private void RequestRewardedAd()
    {
        // Relies on DontDestroy.instance already being set when the first call fires, one second
        // after the panel is enabled.
        DontDestroy.instance.RequestRewardedAd();
    }
    /// <summary>
    /// Stops the repeating ad request when the panel is disabled so no requests are made while it
    /// is hidden; OnEnable starts it again.
    /// </summary>
    void OnDisable()
    {
        // Cancels only this method name, so a GotoPage call from Start that is still pending is
        // left untouched.
        CancelInvoke("RequestRewardedAd");
    }
    void GotoPage()
    {
        // Screen 0 is the pagination control's first page; this does not change which category
        // container is active.
        pManager.GoToScreen(0);
    }
    /// <summary>
    /// Each item in allItems is tested against every type in turn. The tests compare against
    /// different enum members, so an item normally matches one block and gets one button, and an
    /// item of any type not listed gets none. Buttons inside a container keep their items' order in
    /// allItems, since Instantiate with a parent appends the clone as the last child. Calling this
    /// again adds a second full set of buttons, because nothing removes the earlier ones.
    /// </summary>
    public void PopulateButtons()
    {
        // An empty allItems array builds no buttons and leaves every container empty.
        for (int i = 0; i < ItemInventory.instance.allItems.Length; i++)
        {
            // BLUE_DRUMMER items go to container 0.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.BLUE_DRUMMER)
            {
                // Instantiate with a parent and no world-space flag keeps the prefab's local
                // position, rotation and scale relative to the container.
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[0]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                // The reward is twice the coin price and is taken before any ad override. An item
                // with itemCost 40 and adsToWatch 3 still gets xpReward 80, while its shown cost
                // becomes 3.
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;

                // A zero or negative adsToWatch skips this block: the coin price stays in
                // itemCost, and neither adsToWatch nor unlockWithAds is set here.
                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    // For ad-unlocked items, itemCost is reused to hold the ad count instead of a
                    // price.
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    // Copied from the itemCost just set, so both fields end up equal to the item's
                    // adsToWatch, for example 3 and 3.
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                // In this block the sprite is set after the ad check, while the blocks below set
                // it before; the order has no effect, since the sprite depends only on itemName.
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                // Called after every field is set, so whatever UpdateItem reads already holds this
                // item's final values, including the ad-count override.
                bfb.UpdateItem();

            }
            // CHILL_AND_RELAX items go to container 1. This block and the ones below repeat the
            // first block's steps and differ only in the container index.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.CHILL_AND_RELAX)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[1]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                // Same doubling as in container 0: itemCost 25 gives xpReward 50.
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                // The sprite is looked up in Resources by the item's internal name, not its
                // displayName, so the asset's path must match itemName exactly.
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                // Only adsToWatch greater than zero switches this button to ad unlocking.
                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // COZY_OFFICE_SPACE items go to container 2.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.COZY_OFFICE_SPACE)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[2]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                // The coin price is written first so that it remains the button's cost when the ad
                // check below does not apply.
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                // An item with itemCost 0 and adsToWatch 0 stays a coin button with both cost and
                // reward at 0.
                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // DREAM_ROOM items go to container 3.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.DREAM_ROOM)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[3]);
                // GetComponent searches only the clone's root object, not its children.
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // GREEN_ARROW items go to container 4.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.GREEN_ARROW)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[4]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                // xpReward is set from itemCost only here, so later changes to itemCost on this
                // button leave the reward as it was.
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // HIPSTERCADE items go to container 5.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.HIPSTERCADE)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[5]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                // adsToWatch 1 gives a button with itemCost 1, adsToWatch 1 and unlockWithAds
                // true.
                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // INDOOR_BLUES items go to container 6.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.INDOOR_BLUES)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[6]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                // displayName is the label text. It is kept separate from itemName, which keys the
                // sprite lookup.
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // MUSCLE_PARADISE items go to container 7.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.MUSCLE_PARADISE)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[7]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // MUSICAL_PLEASURE items go to container 8.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.MUSICAL_PLEASURE)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[8]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // POOL_WITH_WINGS items go to container 9.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.POOL_WITH_WINGS)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[9]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // PURPLE_ROOM items go to container 10.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.PURPLE_ROOM)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[10]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROYAL_BATHROOM items go to container 11.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROYAL_BATHROOM)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[11]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;

                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // YOLO items go to container 12; the named categories end here, and the numbered ROOM
            // types follow.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.YOLO)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[12]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM14 items go to container 13; each numbered ROOMn type below uses container n
            // minus 1.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM14)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[13]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM15 items go to container 14.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM15)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[14]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM16 items go to container 15.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM16)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[15]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM17 items go to container 16.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM17)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[16]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM18 items go to container 17.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM18)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[17]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM19 items go to container 18.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM19)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[18]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                // Values are copied into the button once at build time; later edits to the
                // inventory entry do not reach it through this panel.
                bfb.UpdateItem();
            }
            // ROOM20 items go to container 19.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM20)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[19]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM21 items go to container 20.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM21)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[20]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM22 items go to container 21.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM22)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[21]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM23 items go to container 22.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM23)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[22]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM24 items go to container 23.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM24)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[23]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM25 items go to container 24.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM25)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[24]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
            // ROOM26 items go to container 25, the highest index used, so buttonContainers needs
            // 26 entries before an item of this type can be shown.
            if (ItemInventory.instance.allItems[i].itemType == ItemInfo.ItemType.ROOM26)
            {
                GameObject go = Instantiate(furnitureButtonPrefab, buttonContainers[25]);
                BuyFurnitureButton bfb = go.GetComponent<BuyFurnitureButton>();
                bfb.itemName = ItemInventory.instance.allItems[i].itemName;
                bfb.itemCost = ItemInventory.instance.allItems[i].itemCost;
                bfb.xpReward = 2 * ItemInventory.instance.allItems[i].itemCost;
                bfb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                bfb.displayName = ItemInventory.instance.allItems[i].displayName;


                if (ItemInventory.instance.allItems[i].adsToWatch > 0)
                {
                    bfb.itemCost = ItemInventory.instance.allItems[i].adsToWatch;
                    bfb.adsToWatch = bfb.itemCost;
                    bfb.unlockWithAds = true;
                }
                bfb.UpdateItem();
            }
        }
    }
    /// <summary>
    /// Resources.Load treats the name as a path relative to any Resources folder, without a file
    /// extension. It returns null when no Sprite asset is found there, so a missing image gives a
    /// button with a null itemSprite rather than an error here.
    /// </summary>
    Sprite GetImageFromResourcesByName(string name)
    {
        // Loads synchronously, once per button, on the main thread during PopulateButtons.
        return Resources.Load<Sprite>(name);
    }
    public void ChangeCategory(int index)
    {
        // MonoBehaviour.print forwards the message to Debug.Log.
        print("change category " + index);
        // Stored before the loop, so it is kept even when the index matches no container.
        currentContainerIndex = index;
        // Exactly one category page is shown when index is between 0 and Length minus 1; any other
        // index, such as -1, hides every page.
        for (int i = 0; i < buttonContainers.Length; i++)
        {
            if (i == index)
            {
                // parent.parent is the container's grandparent; a container with fewer than two
                // ancestors makes this line throw a NullReferenceException.
                buttonContainers[i].parent.parent.gameObject.SetActive(true);
            }
            else
            {
                buttonContainers[i].parent.parent.gameObject.SetActive(false);
            }
        }
    }
    public void ExitBuyFurniture()
    {
        // Hands control to GameRoom's room-selection status; the panel is only deactivated, not
        // destroyed, so its buttons remain for the next time it is shown.
        GameRoom.instance.ChangeGameStatus(GameRoom.GameStatus.SELECTROOM);
        // Deactivating triggers OnDisable, which stops the repeating ad requests. Showing the
        // panel again restarts them through OnEnable but does not rebuild the buttons, because
        // Start does not run a second time.
        gameObject.SetActive(false);
    }
}

/// <summary>
/// One row of the furniture catalogue: the item's name (also its sprite and prefab name), the name
/// shown in the shop, its coin price, the rewarded ads that unlock it instead (0 for none) and its
/// theme tab.
/// </summary>
[System.Serializable]
public class ItemInfo
{
    /// <summary>
    /// The shop's themes, in the order of FurniturePanel.buttonContainers.
    /// </summary>
    public enum ItemType
    {
        BLUE_DRUMMER,
        CHILL_AND_RELAX,
        COZY_OFFICE_SPACE,
        DREAM_ROOM,
        GREEN_ARROW,
        HIPSTERCADE,
        INDOOR_BLUES,
        MUSCLE_PARADISE,
        MUSICAL_PLEASURE,
        POOL_WITH_WINGS,
        PURPLE_ROOM,
        ROYAL_BATHROOM,
        YOLO,
        ROOM14,
        ROOM15,
        ROOM16,
        ROOM17,
        ROOM18,
        ROOM19,
        ROOM20,
        ROOM21,
        ROOM22,
        ROOM23,
        ROOM24,
        ROOM25,
        ROOM26
    }

    public string itemName;
    public string displayName;
    public int itemCost;
    public int adsToWatch;
    public ItemType itemType;
}

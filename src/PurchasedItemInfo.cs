using UnityEngine;

/// <summary>
/// One owned copy of a furniture item: the room it is placed in (-1 when it is not placed), its
/// layer, rotation and position in that room. Copies are told apart by itemName and itemId, and
/// each copy is saved in PlayerPrefs under keys starting with those two.
/// </summary>
[System.Serializable]
public class PurchasedItemInfo
{
    public string itemName;
    public int itemId;
    public int roomId = -1;
    public int layerID;
    public int rotationID;
    /// <summary>
    /// The local position inside the room.
    /// </summary>
    public float x, y;

    string Key
    {
        get { return itemName + "_" + itemId + "_"; }
    }

    public void SavePurchasedItem()
    {
        PlayerPrefs.SetInt(Key + "roomId", roomId);
        PlayerPrefs.SetInt(Key + "layerID", layerID);
        PlayerPrefs.SetInt(Key + "rotationID", rotationID);
        PlayerPrefs.SetFloat(Key + "x", x);
        PlayerPrefs.SetFloat(Key + "y", y);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the saved record of the copy named by itemName and itemId; a copy that was never
    /// saved reads as not placed.
    /// </summary>
    public void GetPurchasedItem()
    {
        roomId = PlayerPrefs.GetInt(Key + "roomId", -1);
        layerID = PlayerPrefs.GetInt(Key + "layerID", 0);
        rotationID = PlayerPrefs.GetInt(Key + "rotationID", 0);
        x = PlayerPrefs.GetFloat(Key + "x", 0);
        y = PlayerPrefs.GetFloat(Key + "y", 0);
    }
}

using UnityEngine;

/// <summary>
/// Holds the furniture catalogue set in the inspector; the shop and the room editor read it.
/// </summary>
public class ItemInventory : MonoBehaviour
{
    public static ItemInventory instance;
    public ItemInfo[] allItems;

    void Awake()
    {
        instance = this;
    }
}

/*
 * Places one furniture item from the inventory into the currently selected room when its button is
 * pressed, and shows that item's sprite and count on the button. AddItemToRoom reads and writes
 * shared state on the GameConstants, GameRoom and EditRoom singletons. It builds and saves a
 * PurchasedItemInfo record, instantiates the item's prefab under the selected room, and swaps out
 * the room's current wall or floor when the new item is one. It then selects the new item for
 * editing. Start calls UpdateButton only once, so it must be called again whenever itemSprite or
 * itemCount changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AddFurnitureButton : MonoBehaviour {
    [HideInInspector]
    public Sprite itemSprite;
    [HideInInspector]
    public int itemCount;
    public Image itemImage;
    public Text itemCountText;

    void Start () {
        UpdateButton();
    }

    public void UpdateButton()
    {
        itemImage.sprite = itemSprite;
        // A count of 3 is shown as "x3".
        itemCountText.text = "x" + itemCount;
    }

    public void AddItemToRoom()
    {
        
        // When the inventory holds none of this item, nothing is placed, but the no-items text
        // below is still refreshed.
        if (GameConstants.instance.GetFurnitureCountInInventory(itemSprite.name) > 0)
        {
            if (GameConstants.tutorialOn)
            {
                Tutorials.instance.ShowWhereDitItGo();
            }

            EditRoom.instance.ShowHideRevetButton(false);
            PurchasedItemInfo pii = new PurchasedItemInfo();
            // currItems is the same list object as the room's allItems. It is read before the new
            // item is appended, so the wall and floor search below sees only items already in the
            // room.
            List<Item> currItems = GameRoom.instance.currentSelectedRoom.allItems;
            pii.itemName = itemSprite.name;

            int numberOfFurnitureCount = GameConstants.instance.GetFurnitureCount(itemSprite.name);
            

            // Ids are compared per item name across every room, so same-named items from all rooms
            // are gathered to learn which ids are taken.
            List<Item> allSimilarItems = new List<Item>();
            for (int j = 0; j < GameRoom.instance.allRooms.Length; j++)
            {
                for (int i = 0; i < GameRoom.instance.allRooms[j].allItems.Count; i++)
                {
                    if (pii.itemName == GameRoom.instance.allRooms[j].allItems[i].thisItem.itemName)
                        allSimilarItems.Add(GameRoom.instance.allRooms[j].allItems[i]);
                }
            }

            // Fallback id, kept when every id in the range below is already in use.
            pii.itemId = GameConstants.instance.GetFurnitureCount(itemSprite.name);
           

            List<int> similarItemIds = new List<int>();

            for(int i = 0; i < allSimilarItems.Count; i++)
            {

                print("similar items id " + allSimilarItems[i].itemId);
                similarItemIds.Add(allSimilarItems[i].itemId);
                
            }

            // Takes the smallest id from 1 up to the furniture count that no same-named item uses.
            // For example, with a count of 3 and ids 1 and 3 taken, the id is 2. With 1, 2 and 3
            // all taken, it stays 3 from the fallback.
            for (int i = 1; i <= numberOfFurnitureCount; i++)
            {
                if (!similarItemIds.Contains(i))
                {
                    pii.itemId = i;
                    break;
                }
            }
               
            print("item id : " + pii.itemId + " " + pii.roomId + " " + GameConstants.CurrentSelectedRoom);
            pii.roomId = GameConstants.CurrentSelectedRoom;
            // The layer equals the number of items already in the room, so a room holding 4 items
            // gives layerID 4, matching the index at which the item is appended later.
            pii.layerID = GameRoom.instance.currentSelectedRoom.allItems.Count;
            // The record is saved with its id, room and layer before the prefab is created.
            pii.SavePurchasedItem();
            GameConstants.instance.AddFurnitureToRoom(itemSprite.name);

            GameObject newItem = null;
            // Resources.Load returns null for a missing path and Instantiate throws on null, so an
            // item absent from Prefabs is loaded from Prefabs2. If it is missing there too, the
            // exception is not caught.
            try
            {
                newItem = (GameObject)Instantiate(Resources.Load("Prefabs/" + itemSprite.name),
                    GameRoom.instance.allRooms[GameConstants.CurrentSelectedRoom].transform);
            }
            catch
            {
                newItem = (GameObject)Instantiate(Resources.Load("Prefabs2/" + itemSprite.name),
                    GameRoom.instance.allRooms[GameConstants.CurrentSelectedRoom].transform);
            }
            newItem.GetComponent<Item>().thisItem = pii;
			newItem.GetComponent<Item>().layerId = pii.layerID;
			EditRoom.instance.AlignEditButtons(true);

			// A room keeps a single wall. The name of the last wall in the room is found, then
			// items with that name are destroyed, given roomId -1, saved, removed from the list
			// and returned to the inventory.
			if (newItem.GetComponent<Item> ().isWall) {
				string oldWallName = string.Empty;

				for (int i = 0; i < currItems.Count; i++) {
					if (currItems [i].isWall) {
						oldWallName = currItems [i].thisItem.itemName;
					}
				}

				// Edit buttons are aligned for every new item and switched back to false for walls
				// and floors.
				EditRoom.instance.AlignEditButtons (false);

				for (int i = 0; i < GameRoom.instance.currentSelectedRoom.allItems.Count; i++) {
					if (GameRoom.instance.currentSelectedRoom.allItems [i].thisItem.itemName == oldWallName) {
						Destroy (GameRoom.instance.currentSelectedRoom.allItems [i].gameObject);
						GameRoom.instance.currentSelectedRoom.allItems [i].thisItem.roomId = -1;
						GameRoom.instance.currentSelectedRoom.allItems [i].thisItem.SavePurchasedItem ();
						GameRoom.instance.currentSelectedRoom.allItems.RemoveAt (i);
						GameConstants.instance.AddFurnitureToInventory (oldWallName);
						EditRoom.instance.RefreshButtons ();
					}
				}
			} else if (newItem.GetComponent<Item> ().isFloor) {
				string oldFloorName = string.Empty;

				for (int i = 0; i < currItems.Count; i++) {
					if (currItems [i].isFloor) {
						oldFloorName = currItems [i].thisItem.itemName;
					}
				}

				EditRoom.instance.AlignEditButtons (false);

				for (int i = 0; i < GameRoom.instance.currentSelectedRoom.allItems.Count; i++) {
					if (GameRoom.instance.currentSelectedRoom.allItems [i].thisItem.itemName == oldFloorName) {
						Destroy (GameRoom.instance.currentSelectedRoom.allItems [i].gameObject);
						GameRoom.instance.currentSelectedRoom.allItems [i].thisItem.roomId = -1;
						GameRoom.instance.currentSelectedRoom.allItems [i].thisItem.SavePurchasedItem ();
						GameRoom.instance.currentSelectedRoom.allItems.RemoveAt (i);
						GameConstants.instance.AddFurnitureToInventory (oldFloorName);
						EditRoom.instance.RefreshButtons ();
					}
				}
			}

            // The new item is appended only after the replacement loops, so those loops cannot
            // remove it.
            GameRoom.instance.currentSelectedRoom.allItems.Add(newItem.GetComponent<Item>());
            newItem.GetComponent<Item>().UpdateItem();
            UpdateButton();
            EditRoom.instance.RefreshButtons();

            // The new item becomes the selection, and the game enters item-editing status.
            GameRoom.instance.currentSelectedItem = newItem.GetComponent<Item>();
            GameRoom.instance.ChangeGameStatus(GameRoom.GameStatus.EDITINGITEM);
            GameRoom.instance.currentSelectedItem.SelectColor();

            // During the tutorial this one chair name triggers a fixed layer change and hides the
            // edit panel.
            if (GameConstants.tutorialOn && pii.itemName == "Chair Backview_200")
            {
                EditRoom.instance.ChangeItemLayer(false);
                EditRoom.instance.gameObject.SetActive(false);   
            }
        }

        EditRoom.instance.RefreshNoItemsText();
    }
}

/*
 * Builds and drives the room-editing panel. On enable and on start it spawns each saved furniture
 * piece into its room once, and it rebuilds one add-button per furniture type still in inventory.
 * It switches its sub-panels whenever GameRoom raises its state-change event. The edit buttons act
 * on GameRoom's currently selected item inside the currently selected room: they swap layer
 * numbers with neighbours, cycle rotation IDs, return pieces to inventory, and finally save or
 * revert every item in the room. Most state lives in the GameRoom, GameConstants and ItemInventory
 * singletons, so those must exist before these methods run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditRoom : MonoBehaviour
{ 
    /// <summary>
    /// Set in Awake so other code, including RemoveItemFromRoom, can reach the panel; the last
    /// instance to wake replaces any earlier one.
    /// </summary>
    public static EditRoom instance;
    public GameObject addItemButton;
    public Transform buttonContainer;
    public GameObject scrollViewItems, editOptions;
    /// <summary>
    /// Holds the add-button objects from the latest RefreshButtons; they are destroyed and replaced
    /// on each refresh.
    /// </summary>
    public List<GameObject> addButtons = null;
    /// <summary>
    /// Stays false until a RefreshButtons call gets past its ItemInventory check, so saved
    /// furniture is spawned into rooms only once even though OnEnable and Start both refresh.
    /// </summary>
    bool addedItemsOnStartup;
    public GameObject noItemToPlaceText;
    public Text roomNameText;
    public GameObject backButton, roomNameBox;
    public RectTransform layerUpButton, layerDownButton, removeItemButton, rotateButton;
    public GameObject revertButton,acceptButton;
    private int addButtonsCount = 0;
    /// <summary>
    /// Counts layer-up presses during the tutorial and is never reset, so only the first press
    /// repeats itself.
    /// </summary>
    int UpCounterForTutorial = 0;

    private void Awake()
    {
        instance = this;      
    }
    private void OnEnable()
    {
        RefreshButtons();
        // Subscribing here and unsubscribing in OnDisable means a hidden panel gets no
        // state-change callbacks.
        GameRoom.OnChangeGameState += this.ChangeGameState;
    }
    private void OnDisable()
    {
        GameRoom.OnChangeGameState -= this.ChangeGameState;
    }


    void Start()
    {
        RefreshButtons();
    }
    void ChangeGameState()
    {
        // Both are shown first and then hidden per state, so a status other than the three handled
        // ones leaves them visible and the other panels unchanged.
        backButton.SetActive(true);
        roomNameBox.SetActive(true);
        if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.SELECTROOM)
        {
            scrollViewItems.SetActive(false);
            editOptions.SetActive(false);
        }
        else if(GameRoom.instance.currentGameStatus == GameRoom.GameStatus.EDITINGROOM)
        {
            scrollViewItems.SetActive(true);
            editOptions.SetActive(false);
            roomNameBox.SetActive(false);
        }
        else if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.EDITINGITEM)
        {
            scrollViewItems.SetActive(false);
            editOptions.SetActive(true);
            backButton.SetActive(false);
            roomNameBox.SetActive(false);
        }
    }

    public void RefreshButtons()
    {
        addButtonsCount = 0;
        // Without the inventory nothing is built and the startup flag stays false, so spawning
        // waits for a later call.
        if (ItemInventory.instance == null)
            return;
        if (addButtons != null)
        {
            for (int i = 0; i < addButtons.Count; i++)
            {
                Destroy(addButtons[i]);
            }
        }
        addButtons = new List<GameObject>();
        for (int i = 0; i < ItemInventory.instance.allItems.Length; i++)
        {
            // This is the number of pieces of this type owned; pieces are numbered 1 to itemcount
            // when their saved state is loaded.
            int itemcount = GameConstants.instance.GetFurnitureCount(ItemInventory.instance.allItems[i].itemName);
            if (!addedItemsOnStartup)
            {
                for (int itemId = 1; itemId <= itemcount; itemId++)
                {
                    PurchasedItemInfo pi = new PurchasedItemInfo();
                    pi.itemName = ItemInventory.instance.allItems[i].itemName;
                    pi.itemId = itemId;
                    pi.GetPurchasedItem();

                    // A roomId of -1 marks a piece kept in inventory, so only pieces placed in a
                    // room are spawned.
                    if (pi.roomId > -1)
                    {
                        GameObject item = null;
                        // If the Prefabs folder has no asset with this name, Resources.Load
                        // returns null and Instantiate throws, so the Prefabs2 folder is tried
                        // instead.
                        try
                        {
                            item = Instantiate(Resources.Load("Prefabs/" + pi.itemName), GameRoom.instance.allRooms[pi.roomId].transform) as GameObject;
                        }
                        catch
                        {
                            item = Instantiate(Resources.Load("Prefabs2/" + pi.itemName), GameRoom.instance.allRooms[pi.roomId].transform) as GameObject;
                        }
                        // The spawned Item gets its saved record and layer before UpdateItem, then
                        // joins its room's item list, which the layer, save and revert code below
                        // iterates.
                        item.GetComponent<Item>().thisItem = pi;
                        item.GetComponent<Item>().layerId = pi.layerID;
                        item.GetComponent<Item>().UpdateItem();
                        GameRoom.instance.allRooms[pi.roomId].allItems.Add(item.GetComponent<Item>());
                    }
                }
            }
            // A button appears only for types the player owns and still has unplaced; for example,
            // 3 owned with 1 in inventory gives a button showing 1.
            if (itemcount > 0 && GameConstants.instance.GetFurnitureCountInInventory(ItemInventory.instance.allItems[i].itemName) > 0)
            {
                addButtonsCount++;
                GameObject g = Instantiate(addItemButton, buttonContainer);
                AddFurnitureButton fb = g.GetComponent<AddFurnitureButton>();
                fb.itemSprite = GetImageFromResourcesByName(ItemInventory.instance.allItems[i].itemName);
                fb.itemCount = GameConstants.instance.GetFurnitureCountInInventory(ItemInventory.instance.allItems[i].itemName);
                fb.UpdateButton();
                addButtons.Add(g);
            }
        }
        addedItemsOnStartup = true;
        // The text is reset first, and RefreshNoItemsText then decides from the new button list.
        noItemToPlaceText.SetActive(false);
        RefreshNoItemsText();
        // The room name is filled in after a 0.2 second delay rather than immediately.
        Invoke("UpdateRoomName", 0.2f);
    }
    void UpdateRoomName()
    {
        if (GameRoom.instance.currentSelectedRoom!= null)
            roomNameText.text = GameRoom.instance.currentSelectedRoom.roomName;
    }
    Sprite GetImageFromResourcesByName (string name)
    {
        // Sprites are looked up by the bare item name relative to the Resources folders.
        return Resources.Load<Sprite>(name);
    }
    void Update()
    {
        // This runs every frame, so the name box shown by ChangeGameState is hidden again on the
        // next frame.
        roomNameBox.SetActive(false);
    }
    public void RemoveItemFromRoom()
    {
        if (GameRoom.instance.currentSelectedItem != null)
        {
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
            print("current selected item : " + GameRoom.instance.currentSelectedItem);
            int itemsCount = GameRoom.instance.currentSelectedRoom.allItems.Count;
            print("items in room : " + itemsCount);
            // A room entry matches the selection when both its item id and its GameObject name
            // equal the selected item's.
            for (int i = 0; i < itemsCount; i++)
            {
                if (GameRoom.instance.currentSelectedRoom.allItems[i].itemId == GameRoom.instance.currentSelectedItem.itemId
                    && GameRoom.instance.currentSelectedRoom.allItems[i].gameObject.name == GameRoom.instance.currentSelectedItem.gameObject.name)
                {
                    print("remove item : " + i);
                    string itemName = GameRoom.instance.currentSelectedItem.thisItem.itemName;
                    // The record is marked unplaced and saved before its object is destroyed; the
                    // piece then goes back to inventory and the buttons are rebuilt, so that
                    // type's count rises by one.
                    GameRoom.instance.currentSelectedRoom.allItems[i].thisItem.roomId = -1;
                    GameRoom.instance.currentSelectedRoom.allItems[i].thisItem.SavePurchasedItem();
                    Destroy(GameRoom.instance.currentSelectedRoom.allItems[i].gameObject);
                    GameRoom.instance.currentSelectedRoom.allItems.RemoveAt(i);
                    GameConstants.instance.AddFurnitureToInventory(itemName);
                    instance.RefreshButtons();
                    GameRoom.instance.ChangeGameStatus(GameRoom.GameStatus.EDITINGROOM);
                    // The list was just shortened, so the loop must stop here, since the old count
                    // would run past its end.
                    break;
                }
            }
        }
    }
    public void ChangeItemLayer(bool layerUp)
    {
        // Layers swap with the neighbour. Moving up from 2, the item at layer 3 drops to 2 and the
        // selected item takes 3. Each change is copied to both the saved record and the Item's own
        // field before UpdateItem.
        int itemsCount = GameRoom.instance.currentSelectedRoom.allItems.Count;
        ShowHideRevetButton(true);
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        if (layerUp)
        {                     
            if (GameRoom.instance.currentSelectedItem != null)
            {
                int currentLayer = GameRoom.instance.currentSelectedItem.thisItem.layerID;
                // An upward move stops once the layer reaches the room's item count.
                if (currentLayer >= itemsCount )
                {                    
                    return;
                }
                for (int i = 0; i < itemsCount; i++)
                {
                    if (GameRoom.instance.currentSelectedRoom.allItems[i].thisItem.layerID == currentLayer + 1)
                    {
                        GameRoom.instance.currentSelectedRoom.allItems[i].thisItem.layerID -= 1;
                        GameRoom.instance.currentSelectedRoom.allItems[i].layerId = GameRoom.instance.currentSelectedRoom.allItems[i].thisItem.layerID;
                        GameRoom.instance.currentSelectedRoom.allItems[i].UpdateItem();
                    }
                }
                GameRoom.instance.currentSelectedItem.thisItem.layerID = currentLayer + 1;
                GameRoom.instance.currentSelectedItem.layerId = GameRoom.instance.currentSelectedItem.thisItem.layerID;
                GameRoom.instance.currentSelectedItem.UpdateItem();
                // In the tutorial the first press calls itself once more. The counter goes to 1
                // and recursion runs; at 2 it stops, so the item rises two layers. Later presses
                // rise one.
                if (GameConstants.tutorialOn)
                {
                    Tutorials.instance.ShowTutorialDrag();
                    UpCounterForTutorial += 1;
                    if (UpCounterForTutorial < 2)
                    {
                        ChangeItemLayer(true);
                    }
                }
            }
        }
        else
        {
            if (GameRoom.instance.currentSelectedItem != null)
            {
                int currentLayer = GameRoom.instance.currentSelectedItem.thisItem.layerID;
                // Only a negative layer stops a downward move, so an item at layer 0 can still go
                // to -1.
                if (currentLayer < 0)
                {                    
                    return;
                }
                for (int i = 0; i < itemsCount; i++)
                {
                    if (GameRoom.instance.currentSelectedRoom.allItems[i].thisItem.layerID == currentLayer - 1)
                    {
                        GameRoom.instance.currentSelectedRoom.allItems[i].thisItem.layerID += 1;
                        GameRoom.instance.currentSelectedRoom.allItems[i].layerId = GameRoom.instance.currentSelectedRoom.allItems[i].thisItem.layerID;
                        GameRoom.instance.currentSelectedRoom.allItems[i].UpdateItem();
                    }
                }
                GameRoom.instance.currentSelectedItem.thisItem.layerID = currentLayer - 1;
                GameRoom.instance.currentSelectedItem.layerId = GameRoom.instance.currentSelectedItem.thisItem.layerID;
                GameRoom.instance.currentSelectedItem.UpdateItem();
            }
        }   
        
    }
    public void RotateObject()
    {
        if (GameRoom.instance.currentSelectedItem != null)
        {
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
            if (GameConstants.tutorialOn)
            {
                Tutorials.instance.ShowAmazing();
            }
            // Items without a second part toggle between rotation 0 and 1, and any value other
            // than 1 becomes 1. Items with one cycle 0, 1, 2, 3 and back to 0, and other values
            // stay unchanged.
            if(GameRoom.instance.currentSelectedItem.otherPart == null)
            {
                if(GameRoom.instance.currentSelectedItem.thisItem.rotationID != 1)
                {
                    GameRoom.instance.currentSelectedItem.thisItem.rotationID = 1;
                }
                else
                {
                    GameRoom.instance.currentSelectedItem.thisItem.rotationID = 0;
                }
            }
            else
            {
                if (GameRoom.instance.currentSelectedItem.thisItem.rotationID == 0)
                {
                    GameRoom.instance.currentSelectedItem.thisItem.rotationID = 1;
                }
                else if (GameRoom.instance.currentSelectedItem.thisItem.rotationID == 1)
                {
                    GameRoom.instance.currentSelectedItem.thisItem.rotationID = 2;
                }
                else if (GameRoom.instance.currentSelectedItem.thisItem.rotationID == 2)
                {
                    GameRoom.instance.currentSelectedItem.thisItem.rotationID = 3;
                }
                else if (GameRoom.instance.currentSelectedItem.thisItem.rotationID == 3)
                {
                    GameRoom.instance.currentSelectedItem.thisItem.rotationID = 0;
                }
            }

            GameRoom.instance.currentSelectedItem.UpdateItem();
            // The revert button is offered after each rotation so the change can be undone.
            ShowHideRevetButton(true);
        }
    }
    public void HideEdit()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Leaves edit mode for the game-start state and deactivates this panel, which runs
        // OnDisable.
        GameRoom.instance.ChangeGameStatus(GameRoom.GameStatus.GAMESTART);         
        gameObject.SetActive(false);
    }
    public void AcceptEdit()
    {
        if (GameRoom.instance.currentSelectedItem == null)
            return;
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        GameRoom.instance.ChangeGameStatus(GameRoom.GameStatus.EDITINGROOM);
        int itemsCount = GameRoom.instance.currentSelectedRoom.allItems.Count;
        // If the selected item is tinted exactly Color.red, it alone is reverted. Any other tint
        // saves every item in the room, which keeps the layer swaps made on neighbours.
        if (GameRoom.instance.currentSelectedItem.GetComponent<SpriteRenderer>().color != Color.red)
        {
            for (int i = 0; i < itemsCount; i++)
            {
                GameRoom.instance.currentSelectedRoom.allItems[i].SaveItem();
            }
        }
        else
        {
            GameRoom.instance.currentSelectedItem.RevertItem();
        }
        GameRoom.instance.currentSelectedItem.RevertColor();
        GameRoom.instance.currentSelectedItem = null;
        // The buttons are rebuilt after the selection is cleared, so the inventory counts match
        // what was saved.
        RefreshButtons();
    }
    public void ShowHideRevetButton(bool show)
    {
        // The revert button is never shown while the tutorial is on.
        if (show && !GameConstants.tutorialOn)
        {
            revertButton.SetActive(true);
        }
        else
        {
            revertButton.SetActive(false);
        }
    }
    public void CancelEdit()
    {
        GameRoom.instance.ChangeGameStatus(GameRoom.GameStatus.EDITINGROOM);
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        int itemsCount = GameRoom.instance.currentSelectedRoom.allItems.Count;
        for (int i = 0; i < itemsCount; i++)
        {
            // Every item in the room is reverted, which undoes the layer swaps on neighbours as
            // well as the selected item's own changes.
            GameRoom.instance.currentSelectedRoom.allItems[i].RevertItem();
        }
        RefreshButtons();
        GameRoom.instance.currentSelectedItem.RevertColor();
        GameRoom.instance.currentSelectedItem = null;
    }
    public void RefreshNoItemsText()
    {
        // The message appears only when no add-buttons exist and the edit options panel is hidden.
        if (addButtons.Count <= 0 && !editOptions.activeSelf )
        {
            noItemToPlaceText.SetActive(true);
        }
        else
        {
            noItemToPlaceText.SetActive(false);
        }
    }
    public void AlignEditButtons(bool show)
    {
        // Only the layer and rotate buttons are toggled here; removeItemButton keeps its state.
        if (show)
        {
            layerUpButton.gameObject.SetActive(true);
            layerDownButton.gameObject.SetActive(true);
            rotateButton.gameObject.SetActive(true);
        }
        else
        {
            layerUpButton.gameObject.SetActive(false);
            layerDownButton.gameObject.SetActive(false);
            rotateButton.gameObject.SetActive(false);
        }
    }
}

/*
 * One room in the house. Its unlocked, eligible, name and item-count values are stored in
 * PlayerPrefs under keys that start with roomNum, so the component acts as a view over saved data.
 * While enabled, it listens to GameRoom.OnChangeGameState and shows, hides or rescales itself and
 * switches item colliders for each state. A tap, meaning press and release less than 5 pixels
 * apart, calls SelectThisRoom. That either buys a locked room (spending coins, adding XP,
 * advancing the shared cost index and making dependent rooms eligible) or, in room selection,
 * focuses the camera on the room and starts room editing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Room : MonoBehaviour, IPointerClickHandler, IPointerExitHandler, IPointerDownHandler
{

    /// <summary>
    /// Prefix of every saved key, for example "2isRoomUnlocked". Two rooms with the same number
    /// share all saved state.
    /// </summary>
    public int roomNum;
	public GameObject editIcon;
	public Text roomNameText;
	/// <summary>
	/// The inspector value is replaced in Start and UpdateUnlockCost by the shared cost table
	/// entry.
	/// </summary>
	public int costToUnlock;
	public bool isUnlockedByDefault;
	public List<Item> allItems;
	[HideInInspector]
	public bool itemOutsideRoom;
	public Text costToUnlockText;
	public GameObject costLabel;
	/// <summary>
	/// Made eligible to unlock when this room is bought, or on Start if this room is unlocked by
	/// default.
	/// </summary>
	public Room[] dependentRooms;
	Button renameButton;
	public GameObject lockedBG;
    public GameObject editNameThumb;

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled room no longer reacts to state
        // changes.
        GameRoom.OnChangeGameState += ChangeGameState;
    }

    void OnDisable()
    {
        GameRoom.OnChangeGameState -= ChangeGameState;
    }

    private void Update()
    {

        // On mouse release during item editing, the selected room turns all item colliders back
        // on, undoing UpdateItemColliders(false).
        if(Input.GetMouseButtonUp(0))
        {
           if(GameRoom.instance.currentGameStatus == GameRoom.GameStatus.EDITINGITEM)
           {
               if(GameRoom.instance.currentSelectedRoom == this)
               UpdateItemColliders(true);
           }
        }
    }

    /// <summary>
    /// Each call first resets the room: child 0 shown, rename button on, locked background off. It
    /// then applies the current state. At the end, a room that is not eligible is scaled to zero,
    /// except in SELECTROOM during the tutorial, which returns early.
    /// </summary>
    void ChangeGameState()
	{
		if (renameButton == null) {
			// Looked up once, on the first state change. HideObjectsForScreenshot relies on it
			// having been found.
			renameButton = gameObject.GetComponentInChildren<Button> ();
		}
		
		transform.GetChild (0).gameObject.SetActive (true);
		if (renameButton != null) {
			renameButton.enabled = true;
		}
		lockedBG.SetActive (false);
		// In NONE, locked rooms shrink to zero scale and unlocked rooms keep their scale.
		if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.NONE)
		{
			
			editIcon.SetActive (false);
			if (isRoomUnlocked != 1) {
				transform.localScale = Vector2.zero;
			}
		}


		else if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.SELECTROOM)
		{
            if (GameConstants.tutorialOn)
            {
                // The early return leaves colliders and scale unchanged and skips the eligibility
                // check at the end.
                return;
            }
            if (isRoomUnlocked != 1)
			{
				editIcon.SetActive (true);
				lockedBG.SetActive (true);
			}
			// Turns off item colliders so taps reach the rooms. An item with an active otherPart
			// has the part's collider switched instead of its own.
			for (int i = 0; i < allItems.Count; i++)
			{
				if (allItems [i].otherPart != null)
				{
					if (allItems [i].otherPart.activeSelf) {
						allItems [i].otherPart.GetComponent<PolygonCollider2D> ().enabled = false;
					}
					else {
						allItems [i].GetComponent<PolygonCollider2D> ().enabled = false;
					}
				}

				else
				{
					allItems [i].GetComponent<PolygonCollider2D> ().enabled = false;
				}
			}
			if (renameButton != null) {
				renameButton.enabled = false;
			}
			if (isRoomUnlocked != 1) {
				// Locked rooms are shown at scale 10 only in this state. Every other state sets
				// them to zero.
				transform.localScale = Vector2.one * 10;
			}

		}

		else if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.EDITINGROOM)
		{
			editIcon.SetActive (false);
			if (renameButton != null) {
				renameButton.enabled = false;
			}
			if (isRoomUnlocked != 1) {
				transform.localScale = Vector2.zero;
			}
			transform.GetChild (0).gameObject.SetActive (false);
		}

		else if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.EDITINGITEM)
		{
			if (renameButton != null) {
				renameButton.enabled = false;
			}
			if (isRoomUnlocked != 1) {
				transform.localScale = Vector2.zero;
			}
			transform.GetChild (0).gameObject.SetActive (false);

		}
		if (isEligibleToUnlock != 1)
		{
			transform.localScale = Vector2.zero;
		}
	}

    public void ShowHideEditNameThumb(bool show)
    {
        if(show)
        {
            editNameThumb.SetActive(true);
        }
        else
        {
            editNameThumb.SetActive(false);
        }

    }
	 
	// Use this for initialization
	void Start ()
    {
		

        // Runs on every Start, rewriting the saved flags and making dependent rooms eligible,
        // which starts the unlock chain.
        if(isUnlockedByDefault)
        {
            isRoomUnlocked = 1;
            isEligibleToUnlock = 1;

            for (int i = 0; i < dependentRooms.Length; i++)
            {
                dependentRooms[i].isEligibleToUnlock = 1;

            }
        }

        // The roomName getter already returns "Untitled" for a missing key, so this branch matters
        // only when an empty name was saved.
        if (roomName == string.Empty) {
			roomNameText.text = "Untitled";
		} else {
			roomNameText.text = roomName;
		}

        // Every locked room shows the same price, the table entry at the shared counter.
        costToUnlock = GameConstants.roomUnlockCosts[GameConstants.UnlockValuesCounter];
        costToUnlockText.text = string.Empty + GameConstants.roomUnlockCosts[GameConstants.UnlockValuesCounter];

        if (isRoomUnlocked == 1)
        {
            costLabel.SetActive(false);
        }

    }
    /// <summary>
    /// True turns on every item's collider, or its active otherPart's collider. False turns them
    /// off for every item except GameRoom's selected item, so only that item stays hittable.
    /// </summary>
    public void UpdateItemColliders(bool enable)
    {
        if(enable == true)
        {
            for (int i = 0; i < allItems.Count; i++)
            {
                if (allItems[i].otherPart != null)
                {
                    if (allItems[i].otherPart.activeSelf)
                    {
                        allItems[i].otherPart.GetComponent<PolygonCollider2D>().enabled = true;
                    }
                    else
                    {
                        allItems[i].GetComponent<PolygonCollider2D>().enabled = true;
                    }
                }

                else
                {
                    allItems[i].GetComponent<PolygonCollider2D>().enabled = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < allItems.Count; i++)
            {
                if (allItems[i] != GameRoom.instance.currentSelectedItem)
                {
                    if (allItems[i].otherPart != null)
                    {
                        if (allItems[i].otherPart.activeSelf)
                        {
                            allItems[i].otherPart.GetComponent<PolygonCollider2D>().enabled = false;
                        }
                        else
                        {
                            allItems[i].GetComponent<PolygonCollider2D>().enabled = false;
                        }
                    }

                    else
                    {
                        allItems[i].GetComponent<PolygonCollider2D>().enabled = false;
                    }
                }
            }
            
        }
        
    }
    public void UpdateUnlockCost()
    {

        if (isRoomUnlocked != 1)
        {
            costLabel.SetActive(true);
        }
        else
        {
            costLabel.SetActive(false);
        }
        // Re-reads the table so this room shows the price at the counter's current position.
        costToUnlock = GameConstants.roomUnlockCosts[GameConstants.UnlockValuesCounter];
        costToUnlockText.text = string.Empty + GameConstants.roomUnlockCosts[GameConstants.UnlockValuesCounter];


    }

    /// <summary>
    /// Screen position recorded on press and compared with the release position on click.
    /// </summary>
    Vector2 pressPos;
    public void OnPointerExit(PointerEventData eventData)
    {
        itemOutsideRoom = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPos = Input.mousePosition;
        print("press position " + pressPos);
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Vector3 posFromWhichClick = Input.mousePosition;
        // A move under 5 pixels counts as a tap. A longer move does not select the room.
        if(Vector2.Distance(pressPos,posFromWhichClick)<5)
        {
            SelectThisRoom();
        }

    }

	/// <summary>
	/// Has two paths: buying a locked but eligible room, or opening an unlocked room for editing in
	/// SELECTROOM. A locked room that is not eligible falls through both and nothing happens.
	/// </summary>
	public void SelectThisRoom()
	{

		if (isRoomUnlocked != 1 && isEligibleToUnlock == 1)
		{
			// Example: with 500 coins and a cost of 300, 200 coins remain, XP rises by 600 and the
			// room is unlocked.
			if (GameConstants.Coins >= costToUnlock)
			{
				GameConstants.Coins -= costToUnlock;


				isRoomUnlocked = 1;
                GameConstants.XP += 2 * costToUnlock;

                XPRewardsManager.instance.CalculateXPLevel();
                AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);

				// The room is now unlocked, so this call takes the editing path when the state is
				// SELECTROOM.
				SelectThisRoom ();

				costLabel.SetActive (false);

                if(UIManager.instance != null)
				{
					UIManager.instance.UpdateCoinsAndGems ();
				}
				
				// Stops at the last index, so the final cost repeats for every later room.
				if (GameConstants.UnlockValuesCounter < GameConstants.roomUnlockCosts.Length - 1)
                {
                    GameConstants.UnlockValuesCounter++;
                }

				for (int i = 0; i < dependentRooms.Length; i++)
				{
					dependentRooms[i].isEligibleToUnlock = 1;
					
				}

				// Runs after the counter advances, so every room shows the new price.
				for (int k = 0; k < GameRoom.instance.allRooms.Length; k++)
				{
                    GameRoom.instance.allRooms[k].UpdateUnlockCost();
				}
                ShowRoomNameChangeBox ();
                return;
            }
            // Not enough coins. This call has no null check, so UIManager must be present.
            UIManager.instance.ShowNotEnoughCoinsPanel(true);
            
			return;
		}

		if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.SELECTROOM)
        {
            if (isRoomUnlocked == 1)
            {
                if (GameConstants.tutorialOn)
                {
                    Tutorials.instance.tutorialEditButton.SetActive(false);
                    Tutorials.instance.tutorialExitButton.SetActive(false);
                    Tutorials.instance.furnitureButton.SetActive(false);
                    Tutorials.instance.addFurnitureHand.SetActive(true);
                    Tutorials.instance.handSelectRoom.SetActive(false);
                }

                for (int i = 0; i < allItems.Count; i++)
                {
                    if (allItems[i].otherPart != null)
                    {
                        if (allItems[i].otherPart.activeSelf)
                        {
                            allItems[i].otherPart.GetComponent<PolygonCollider2D>().enabled = true;
                        }
                        else
                        {
                            allItems[i].GetComponent<PolygonCollider2D>().enabled = true;
                        }
                    }

                    else
                    {
                        allItems[i].GetComponent<PolygonCollider2D>().enabled = true;
                    }
                }
                GameConstants.CurrentSelectedRoom = roomNum;
                GameRoom.instance.ChangeGameStatus(GameRoom.GameStatus.EDITINGROOM);
                GameRoom.instance.currentSelectedRoom = this;
                // Centres the camera on the room at z = −10 and zooms to an orthographic size of
                // 6.5.
                Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, -10);
                Camera.main.orthographicSize = 6.5f;
            }
		}
	}

	/// <summary>
	/// OnMouseEnter and OnMouseExit fire only when this object has a collider.
	/// </summary>
	void OnMouseExit()
	{
		
		itemOutsideRoom = true;
	}

	void OnMouseEnter()
	{
		
		itemOutsideRoom = false;
	}

	public void ShowRoomNameChangeBox()
	{
		GameRoom.instance.currentSelectedRoom = null;
		GameRoom.instance.currentSelectedRoom = this;
		// Opened with GameRoom's current room set to this room.
		UIManager.instance.ShowRoomNameEditBox (true);
	}


	public void AddItemToThisRoom(int itemId)
    {
        // The setter already saves, so the extra Save writes the same data again.
        itemsCountInRoom++;
        PlayerPrefs.Save();
    }

    public void RemoveItemFromThisRoom(int itemId)
    {
        itemsCountInRoom--;
        // The key is the room number and the new count with a separator, so room 2 with a count of
        // 3 deletes key "2_3", which no other room and count produce.
        PlayerPrefs.DeleteKey(roomNum + "_" + itemsCountInRoom);
        PlayerPrefs.Save();
    }

	/// <summary>
	/// Stored under roomNum + "itemsCountInRoom", defaulting to 0. Every set saves to disk at once.
	/// </summary>
	public int itemsCountInRoom
	{
		set
		{
			PlayerPrefs.SetInt (roomNum + "itemsCountInRoom", value);
			PlayerPrefs.Save();
		}

		get
		{
			return PlayerPrefs.GetInt (roomNum + "itemsCountInRoom", 0);
		}
	}

	/// <summary>
	/// 1 means unlocked. The default is 0, so a room with no saved value starts locked.
	/// </summary>
	public int isRoomUnlocked
	{
		set
		{
			PlayerPrefs.SetInt (roomNum + "isRoomUnlocked", value);
			PlayerPrefs.Save();
		}

		get
		{
			return PlayerPrefs.GetInt (roomNum + "isRoomUnlocked", 0);
		}
	}

	/// <summary>
	/// 1 means the room can be bought. It is set when a room that lists this one as dependent is
	/// unlocked.
	/// </summary>
	public int isEligibleToUnlock
	{
		set
		{
			PlayerPrefs.SetInt (roomNum + "isEligibleToUnlock", value);
			PlayerPrefs.Save();
		}

		get
		{
			return PlayerPrefs.GetInt (roomNum + "isEligibleToUnlock", 0);
		}
	}

	/// <summary>
	/// Defaults to "Untitled" when nothing has been saved.
	/// </summary>
	public string roomName
	{
		set
		{
			PlayerPrefs.SetString (roomNum + "roomName", value);
			PlayerPrefs.Save();
		}

		get
		{
			return PlayerPrefs.GetString (roomNum + "roomName", "Untitled");
		}
	}
	/// <summary>
	/// Remembers between the hide call and the restore call whether the rename button was visible.
	/// </summary>
	bool wasVisibleBeforeScreenshot;
	public void HideObjectsForScreenshot(bool restore)
	{
		// A restore value of false is the call that hides: it saves the button's visibility and
		// then hides it. True restores it only if it was visible before.
		if (restore == false)
		{
			if (renameButton.gameObject.activeSelf)
			{
				wasVisibleBeforeScreenshot = true;
			}
			else
			{
				wasVisibleBeforeScreenshot = false;
			}
			renameButton.gameObject.SetActive (false);

		}
		else if (wasVisibleBeforeScreenshot)
		{
			renameButton.gameObject.SetActive (true);
		}
	}
}

/*
 * Runs a one-time onboarding over the room editor. On start it hides the main panels and, once
 * across runs, gives the player a desk and places it in the tutorial room. UI callbacks then call
 * the Show methods, which swap hint texts, pointing hands and blockers in a fixed chain:
 * where-did-it-go, then layer-up on a tap, then drag, then rotate, then amazing. State is shared
 * through static GameConstants flags: tutorialOn is true while the tutorial runs, and
 * TutorialComplete is set to 1 when it ends. Any of the three purchase flags skips the tutorial or
 * ends it early. Page advances and the rename step first finish the current typewriter text, so
 * the first tap completes the typing and a second tap acts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorials : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake even when the object deactivates itself there, so other scripts can still
    /// reach it.
    /// </summary>
    public static Tutorials instance;
    public static int tutorialCounter;

    /// <summary>
    /// Indexed directly by page number: ShowPage(n) activates element n.
    /// </summary>
    public GameObject[] tutorialPages;
    public Room tutorialRoom;
    public GameObject tutorialMain;
    public GameObject furnitureButton;


    public RectTransform tutorialBlack;
    public GameObject tutorialExitButton;
    public GameObject tutorialEditButton;

    public GameObject whereDitItGoText;

    public GameObject tutorialLayerUp;
    public GameObject tutorialLayerUpText;

    public GameObject tutorialRotate;
    public GameObject tutorialRotateText;

    public GameObject tutorialDrag;
    public GameObject tutorialDragText;

    public GameObject amazingText;

    public GameObject furnitureHand;
    public GameObject exitHand;
    public GameObject editHand;

    public GameObject addFurnitureHand;
    public GameObject handSelectRoom;
    
    public GameObject blockExitButton;
    public GameObject blockEditButton;
    public GameObject mainFurnitureButton;

    public GameObject redMarker;

    public GameObject cancelEditButton;
    public GameObject applyEditButton;

    public ScrollRect firstScroll;


    public GameObject blackDragLong;
    public GameObject blackDragShort;

    public UITextTypeWriter tut1Text;

    /// <summary>
    /// Ends the tutorial by restoring the normal editing UI (cancel/apply, revert button, home
    /// button, main bars, first scroll) and hiding every hint. It sets TutorialComplete to 1 and
    /// tutorialOn to false, so Awake and Start skip the tutorial when they next run.
    /// </summary>
    public void DisableAllTutorial() {
        furnitureButton.SetActive(false);
        tutorialBlack.gameObject.SetActive(false);

        exitHand.SetActive(false);
        editHand.SetActive(false);

        addFurnitureHand.SetActive(false);
        handSelectRoom.SetActive(false);
        blockEditButton.SetActive(false);
        blockEditButton.SetActive(false);
        mainFurnitureButton.SetActive(true);

        redMarker.SetActive(false);

        blockExitButton.SetActive(false);
        cancelEditButton.SetActive(true);
        applyEditButton.SetActive(true);

        EditRoom.instance.ShowHideRevetButton(true);

        GameConstants.TutorialComplete = 1;
        tutorialExitButton.SetActive(false);

        UIManager.instance.homeButton.SetActive(true);
        UIManager.instance.ShowTopMainBar();
        UIManager.instance.ShowBottomMainBar();
        amazingText.SetActive(false);
        tutorialDrag.SetActive(false);
        blackDragLong.SetActive(false);
        firstScroll.enabled = true;


        GameConstants.tutorialOn = false;
    }

    private void Awake()
    {
        // Re-enabled 0.1 s after Start by EnableTut1Text, so the first typewriter text begins only
        // after Start's setup.
        tut1Text.enabled = false;

        if(GameConstants.TutorialComplete == 1)
        {
            mainFurnitureButton.SetActive(true);
            tutorialMain.SetActive(false);
            GameConstants.tutorialOn = false;
            this.gameObject.SetActive(false);
        }
        instance = this;
        
    }

    void Start()
    {
        // A completed tutorial or any purchase skips it entirely; only the main furniture button
        // is shown.
        if (GameConstants.TutorialComplete == 1 || PlayerPrefs.GetInt("purchasednoads") == 1 || GameConstants.X2CoinsPurchased == 1 || GameConstants.UnlockAllPurchased == 1)
        {
            mainFurnitureButton.SetActive(true);
            return;
        }

        // Activated directly because the ShowPage call below usually returns early while
        // introTexts[0] is still typing.
        tutorialPages[1].SetActive(true);
        ShowPage(1);
        mainFurnitureButton.SetActive(false);
        tutorialMain.SetActive(true);

        GameConstants.tutorialOn = true;
        UIManager.instance.bottomMainPanel.SetActive(false);
        UIManager.instance.topMainPanel.SetActive(false);

        firstScroll.enabled = false;
        EditRoom.instance.ShowHideRevetButton(false);

        // The PlayerPrefs flag makes the desk grant and placement happen only once, even if the
        // tutorial restarts.
        if (PlayerPrefs.GetInt("TutorialItemAdded", 0) != 1) {
            GameConstants.instance.BuyFurniture("Basic Desk_600");
            // Set after BuyFurniture, so the balance is 20000 whatever the purchase deducted.
            GameConstants.Coins = 20000;
            PurchasedItemInfo purchasedItemInfo = new PurchasedItemInfo();
            purchasedItemInfo.itemName = "Basic Desk_600";

            // The item id is taken from the inventory count right after the BuyFurniture call
            // above, so each copy of the desk gets its own id.
            purchasedItemInfo.itemId = GameConstants.instance.GetFurnitureCountInInventory("Basic Desk_600");

            print("item id : " + purchasedItemInfo.itemId);
            purchasedItemInfo.roomId = GameConstants.CurrentSelectedRoom;
            // The next layer after the room's existing items; for example, 3 items already in the
            // room give layer 3.
            purchasedItemInfo.layerID = tutorialRoom.allItems.Count;
            purchasedItemInfo.rotationID = 0;
            purchasedItemInfo.SavePurchasedItem();
            GameConstants.instance.AddFurnitureToRoom("Basic Desk_600");
            // The prefab is loaded by item name from Resources/Prefabs and parented to the current
            // room. Its Item gets the saved info and layer before UpdateItem runs.
            GameObject desk = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + "Basic Desk_600"), GameRoom.instance.allRooms[GameConstants.CurrentSelectedRoom].transform);
            desk.GetComponent<Item>().thisItem = purchasedItemInfo;
            desk.GetComponent<Item>().layerId = purchasedItemInfo.layerID;

            desk.GetComponent<Item>().UpdateItem();
            EditRoom.instance.AlignEditButtons(true);
            PlayerPrefs.SetInt("TutorialItemAdded", 1);
        }

        Invoke("EnableTut1Text", 0.1f);
    }
    void EnableTut1Text()
    {
        tut1Text.enabled = true;
    }
    private void Update()
    {
        // Polled every frame, so a purchase made mid-tutorial ends it immediately.
        if(GameConstants.UnlockAllPurchased == 1 || GameConstants.X2CoinsPurchased == 1 || PlayerPrefs.GetInt("purchasednoads") == 1)
        {
            GameConstants.TutorialComplete = 1;
            UIManager.instance.ShowTopMainBar();
            UIManager.instance.ShowBottomMainBar();

            UIManager.instance.topMainPanel.SetActive(true);
            tutorialMain.SetActive(false);
            GameConstants.tutorialOn = false;
            this.gameObject.SetActive(false);
        }else if (GameConstants.tutorialOn == true)
        {
            // Hidden every frame, so these buttons stay off for as long as tutorialOn is true.
            cancelEditButton.SetActive(false);
            applyEditButton.SetActive(false);

        }

        // Any click or tap turns the where-did-it-go hint into the layer-up hint. While the
        // amazing text is up, a tap re-shows the furniture hand.
        if (Input.GetMouseButtonDown(0))
        {
            if (whereDitItGoText.activeSelf)
            {
                tutorialLayerUpText.SetActive(true);
                tutorialLayerUp.SetActive(true);
                whereDitItGoText.SetActive(false);
            }

            if (amazingText.activeSelf)
            {
                furnitureHand.SetActive(true);
            }
        }
    }

    public GameObject[] introTexts;

    private int textCounter;
    public void ShowPage(int pageNum)
    {
        tutorialMain.SetActive(true);
        print("page num " + pageNum);

        // Page 6 behaves as page 5: ShowPage(6) checks introTexts[4] and runs the page-5 branch.
        if (pageNum == 6)
        {
            pageNum = 5;
        }

        // Page n uses intro text n-1. While it is still typing, the call only skips the typing and
        // leaves the pages unchanged.
        if (introTexts[pageNum - 1].GetComponent<UITextTypeWriter>().finishedTyping == false)
        {
            introTexts[pageNum - 1].GetComponent<UITextTypeWriter>().SkipTyping();
            return;
        }

        
        for (int i = 0; i < tutorialPages.Length; i++)
        {
            tutorialPages[i].SetActive(false);
        }
        // Page 5 leaves the overlay: it shows the furniture button and hand, and hides the first
        // child of room 0.
        if (pageNum == 5)
        {
            tutorialMain.SetActive(false);
            furnitureButton.SetActive(true);
            furnitureHand.SetActive(true);
            GameRoom.instance.allRooms[0].transform.GetChild(0).gameObject.SetActive(false);
        }
        // A page number equal to the array length shows no new page; for example, with 5 pages,
        // ShowPage(5) only hides them all.
        if (pageNum < tutorialPages.Length)
        {
            tutorialPages[pageNum].SetActive(true);
        }
    }

    public IEnumerator MoveToPosition(Transform transform, Vector3 position, float timeToMove)
    {
        var currentPos = transform.position;
        var t = 0f;
        while (t < 1)
        {
            // t grows by deltaTime/timeToMove each frame, so the move takes about timeToMove
            // seconds. Vector3.Lerp clamps t, so an overshoot past 1 still lands exactly on the
            // target.
            t += Time.deltaTime / timeToMove;
            transform.position = Vector3.Lerp(currentPos, position, t);
            yield return null;
        }
    }

    /// <summary>
    /// Eases the main camera's orthographic size from startSize to `to`; the from argument is not read.
    /// </summary>
    public IEnumerator MoveToNumber(float startSize,float from,float to, float timeToMove)
    {
        var t = 0f;
        while (t < 1)
        {
            t += Time.deltaTime / timeToMove;
            // Mathf.Lerp clamps t, so the final size is exactly `to` even if the last step
            // overshoots.
            Camera.main.orthographicSize = Mathf.Lerp(startSize, to, t);
            yield return null;
        }
    }

    public void ShowRename()
    {
        // Same two-tap rule as ShowPage, applied to the third intro text.
        if(introTexts[2].GetComponent<UITextTypeWriter>().finishedTyping == false)
        {
            introTexts[2].GetComponent<UITextTypeWriter>().SkipTyping();
            return;
        }

            tutorialMain.SetActive(false);
        Vector3 pos = GameRoom.instance.allRooms[0].transform.position;
        pos.z = Camera.main.transform.position.z;
        // The camera pans to room 0 while keeping its own z, and zooms to size 7 over 1 s. The
        // rename box opens after 2 s, once both coroutines have finished.
        StartCoroutine(MoveToPosition(Camera.main.transform, pos, 1f));
        StartCoroutine(MoveToNumber(Camera.main.orthographicSize,25f,7f, 1f));
        Invoke("ShowRenameInvoke", 2f);


    }
    void ShowRenameInvoke()
    {
        // The tutorial room is selected before the name edit box opens.
        GameRoom.instance.currentSelectedRoom = tutorialRoom;
        UIManager.instance.ShowRoomNameEditBox(true);
    }
    public void HideFurnitureButton()
    {
        furnitureButton.SetActive(false);
    }
    

    public void UpdateTutorialBlack(Vector2 pos)
    {
        // Moves the dark overlay within its parent's anchor space.
        tutorialBlack.anchoredPosition = pos;
    }

    public void ShowTutorialExit()
    {
        tutorialExitButton.SetActive(true);
    }

    public void ShowTutorialEditButton()
    {
        tutorialEditButton.SetActive(true);
    }

    public void ShowWhereDitItGo()
    {
        // Shows the where-did-it-go hint; the next tap, handled in Update, swaps it for the
        // layer-up hint.
        EditRoom.instance.editOptions.SetActive(false);
        furnitureButton.SetActive(false);
        whereDitItGoText.SetActive(true);

        addFurnitureHand.SetActive(false);
    }

    public void ShowTutorialLayerUp()
    {

    }
    public void ShowTutorialRotate()
    {
        // Drag step to rotate step: clears the drag hint and marker, and swaps the short black
        // drag mask for the long one.
        mainFurnitureButton.SetActive(true);
        tutorialDrag.SetActive(false);
        tutorialDragText.SetActive(false);
        redMarker.SetActive(false);

        tutorialRotateText.SetActive(true);
        tutorialRotate.SetActive(true);
        furnitureButton.SetActive(true);

        blackDragLong.SetActive(true);
        blackDragShort.SetActive(false);
    }

    public void ShowTutorialDrag()
    {
        // Hides the layer-up hint that a tap in Update showed, then shows the drag hint with the
        // red marker.
        tutorialLayerUpText.SetActive(false);
        tutorialLayerUp.SetActive(false);
        tutorialDragText.SetActive(true);
        redMarker.SetActive(true);
        tutorialDrag.SetActive(true);
        furnitureButton.SetActive(false);
        
    }
    public void ShowAmazing()
    {
        // Ends the rotate step. While amazingText is active, taps in Update re-show the furniture
        // hand.
        tutorialRotateText.SetActive(false);
        tutorialRotate.SetActive(false);
        tutorialDrag.SetActive(true);

        amazingText.SetActive(true);
        furnitureButton.SetActive(true);
        furnitureHand.SetActive(true);
    }
    public void ContinueOnIntroText()
    {
        
    }
}

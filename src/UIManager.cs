using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main UI of the room scene: the top bar (coins, gems, lives), the bottom bar, the deals button,
/// the not-enough-coins panel and the room rename box.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public Text coinsValueText;
    public Text gemsValueText;
    public Text livesCountText;
    public Text livesTimerText;
    public Text watchAdPanelText;

    public GameObject dealsButton;
    public GameObject topMainPanel;
    public GameObject bottomMainPanel;
    public GameObject homeButton;
    public GameObject notEnoughCoinsPanel;

    public GameObject roomNameEditBox;
    public InputField roomNameInput;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdateCoinsAndGems();
        UpdateTopMainPanelOnAdRemoved();
        watchAdPanelText.text = (3 - SaveData.instance.GetInt("AdsRemainingToShow", 0)) + " / 3";
        // Full lives run no countdown, so CountDownTimer1 does not show them.
        if (GameConstants.lifes >= 5)
            UpdateLives("0");
    }

    public void UpdateCoinsAndGems()
    {
        coinsValueText.text = GameConstants.Coins.ToString();
        gemsValueText.text = GameConstants.Gems.ToString();
    }

    /// <summary>
    /// Called by CountDownTimer1 with the refill time as "mm : ss", or "0" once lives are full.
    /// </summary>
    public void UpdateLives(string time)
    {
        livesCountText.text = GameConstants.lifes.ToString();
        livesTimerText.text = time;
    }

    public void UpdateTopMainPanelOnAdRemoved()
    {
        // Once ads are removed the top bar moves up into the banner's place, as the store's top bar
        // does in Store.UpdateTopMainPanel.
        if (PlayerPrefs.GetInt("purchasednoads", 0) == 1)
        {
            topMainPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -180);
        }
    }

    public void ShowTopMainBar()
    {
        topMainPanel.SetActive(true);
    }

    public void ShowBottomMainBar()
    {
        bottomMainPanel.SetActive(true);
    }

    public void ShowNotEnoughCoinsPanel(bool show)
    {
        notEnoughCoinsPanel.SetActive(show);
    }

    /// <summary>
    /// Opens the rename box for GameRoom.currentSelectedRoom, filled with its current name.
    /// </summary>
    public void ShowRoomNameEditBox(bool show)
    {
        roomNameEditBox.SetActive(show);
        if (show)
        {
            roomNameInput.text = GameRoom.instance.currentSelectedRoom.roomName;
        }
    }

    /// <summary>
    /// The rename box's confirm button: saves the typed name to the selected room and its label.
    /// </summary>
    public void ConfirmRoomName()
    {
        Room room = GameRoom.instance.currentSelectedRoom;
        room.roomName = roomNameInput.text;
        // Same label rule as Room.Start: a name saved empty shows as "Untitled".
        if (room.roomName == string.Empty)
            room.roomNameText.text = "Untitled";
        else
            room.roomNameText.text = room.roomName;
        ShowRoomNameEditBox(false);
    }
}

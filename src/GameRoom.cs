using System;
using UnityEngine;

/// <summary>
/// State of the room scene: its rooms, the room, item and shop button in use, and the game status,
/// whose every change is announced through OnChangeGameState.
/// </summary>
public class GameRoom : MonoBehaviour
{
    public static GameRoom instance;

    public enum GameStatus
    {
        NONE,
        GAMESTART,
        WAITING,
        SELECTROOM,
        EDITINGROOM,
        EDITINGITEM
    }

    public static event Action OnChangeGameState;

    public GameStatus currentGameStatus;
    /// <summary>
    /// Indexed by Room.roomNum.
    /// </summary>
    public Room[] allRooms;
    [HideInInspector]
    public Room currentSelectedRoom;
    [HideInInspector]
    public Item currentSelectedItem;
    [HideInInspector]
    public BuyFurnitureButton currentFurnitureToBuy;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The scene opens on the home view, the same way leaving the room editor returns to it.
        ChangeGameStatus(GameStatus.GAMESTART);
    }

    void Update()
    {
        // GAMESTART (scene start, or EditRoom.HideEdit) settles into WAITING, the home view where
        // the camera pans and zooms and an over-zoomed camera is reset.
        if (currentGameStatus == GameStatus.GAMESTART)
        {
            ChangeGameStatus(GameStatus.WAITING);
        }
    }

    public void ChangeGameStatus(GameStatus status)
    {
        currentGameStatus = status;
        if (OnChangeGameState != null)
        {
            OnChangeGameState();
        }
    }
}

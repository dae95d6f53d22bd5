using UnityEngine;

/// <summary>
/// A furniture object placed in a room. thisItem is its saved copy and holds its working layer,
/// rotation and position until SaveItem keeps them or RevertItem goes back to the saved ones.
/// Walls and floors are one per room. An item with an otherPart has a second view (its other side)
/// and four rotations: 0 this view, 1 this view mirrored, 2 the other view, 3 the other view
/// mirrored; an item without one has two: 0, and 1 mirrored.
/// </summary>
public class Item : MonoBehaviour
{
    [HideInInspector]
    public PurchasedItemInfo thisItem;
    [HideInInspector]
    public int layerId;
    public bool isWall;
    public bool isFloor;
    public GameObject otherPart;

    static readonly Color selectedColor = new Color(0.5f, 1f, 0.5f, 1f);
    bool dragged;

    /// <summary>
    /// The id of this copy among the copies of the same item.
    /// </summary>
    public int itemId
    {
        get { return thisItem.itemId; }
    }

    /// <summary>
    /// Shows thisItem: its position in the room, its layer as the sprite's sorting order, and its
    /// rotation as a mirrored sprite or the other view.
    /// </summary>
    public void UpdateItem()
    {
        transform.localPosition = new Vector3(thisItem.x, thisItem.y, transform.localPosition.z);
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.sortingOrder = layerId;
        sr.flipX = thisItem.rotationID == 1;

        if (otherPart != null)
        {
            bool showOther = thisItem.rotationID >= 2;
            if (showOther != otherPart.activeSelf)
            {
                // The view that is shown takes over the collider's state, so the rooms' collider
                // switches, which only touch the visible view, keep working.
                PolygonCollider2D ownCollider = GetComponent<PolygonCollider2D>();
                PolygonCollider2D otherCollider = otherPart.GetComponent<PolygonCollider2D>();
                if (showOther)
                {
                    otherCollider.enabled = ownCollider.enabled;
                    ownCollider.enabled = false;
                }
                else
                {
                    ownCollider.enabled = otherCollider.enabled;
                }
                otherPart.SetActive(showOther);
            }
            sr.enabled = !showOther;
            SpriteRenderer otherSr = otherPart.GetComponent<SpriteRenderer>();
            otherSr.sortingOrder = layerId;
            otherSr.flipX = thisItem.rotationID == 3;
        }
    }

    public void SelectColor()
    {
        SetColor(selectedColor);
    }

    public void RevertColor()
    {
        SetColor(Color.white);
    }

    void SetColor(Color color)
    {
        GetComponent<SpriteRenderer>().color = color;
        if (otherPart != null)
        {
            otherPart.GetComponent<SpriteRenderer>().color = color;
        }
    }

    /// <summary>
    /// Keeps the current position, layer and rotation in thisItem and saves it.
    /// </summary>
    public void SaveItem()
    {
        thisItem.x = transform.localPosition.x;
        thisItem.y = transform.localPosition.y;
        thisItem.layerID = layerId;
        thisItem.SavePurchasedItem();
    }

    /// <summary>
    /// Goes back to the saved position, layer and rotation.
    /// </summary>
    public void RevertItem()
    {
        thisItem.GetPurchasedItem();
        layerId = thisItem.layerID;
        UpdateItem();
    }

    /// <summary>
    /// A press on an item of the room being edited selects it.
    /// </summary>
    void OnMouseDown()
    {
        Room room = GameRoom.instance.currentSelectedRoom;
        if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.EDITINGROOM && room != null && room.allItems.Contains(this))
        {
            EditRoom.instance.ShowHideRevetButton(false);
            GameRoom.instance.currentSelectedItem = this;
            GameRoom.instance.ChangeGameStatus(GameRoom.GameStatus.EDITINGITEM);
            // Walls and floors are not layered or rotated, as when they are placed.
            EditRoom.instance.AlignEditButtons(!isWall && !isFloor);
            SelectColor();
        }
    }

    /// <summary>
    /// Moves the selected item with the pointer. The other items' colliders are off meanwhile (the
    /// room turns them back on when the button is released), and the item is red while the room
    /// says it is outside.
    /// </summary>
    void OnMouseDrag()
    {
        if (GameRoom.instance.currentGameStatus != GameRoom.GameStatus.EDITINGITEM || GameRoom.instance.currentSelectedItem != this)
        {
            return;
        }
        Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(pointer.x, pointer.y, transform.position.z);
        thisItem.x = transform.localPosition.x;
        thisItem.y = transform.localPosition.y;
        dragged = true;

        GameRoom.instance.currentSelectedRoom.UpdateItemColliders(false);
        if (GameRoom.instance.currentSelectedRoom.itemOutsideRoom)
        {
            SetColor(Color.red);
        }
        else
        {
            SelectColor();
        }
    }

    void OnMouseUp()
    {
        if (!dragged)
        {
            return;
        }
        dragged = false;
        EditRoom.instance.ShowHideRevetButton(true);
        // The tutorial's drag step is done once the item has been moved.
        if (GameConstants.tutorialOn && Tutorials.instance.tutorialDragText.activeSelf)
        {
            Tutorials.instance.ShowTutorialRotate();
        }
    }
}

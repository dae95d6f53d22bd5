/*
 * Flags the selected room's item as outside the room. Each frame it tests the mouse's world
 * position against 2D colliders, and a hit on one tagged "Restricted" sets itemOutsideRoom on
 * GameRoom's current room. A pointer press on this object sets the same flag. Nothing here ever
 * clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestrictedArea : MonoBehaviour,IPointerExitHandler,IPointerDownHandler
{

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {
        // A zero direction makes the raycast a point test at the mouse position. Camera.main must
        // exist.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider!= null)
        {
            if (hit.collider.tag == "Restricted")
            {
                // With no room selected, the hit is ignored.
                if (GameRoom.instance.currentSelectedRoom != null)
                {
                    GameRoom.instance.currentSelectedRoom.itemOutsideRoom = true;
                }
                    
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
       
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(GameRoom.instance.currentSelectedRoom != null)
        {
                GameRoom.instance.currentSelectedRoom.itemOutsideRoom = true;
        }
    }

}

/*
 * Drives the home editor with Run commands (clicks on named components, taps and drags at screen
 * points) and checks the printed line of each placed item, "[id, layer, rotation, at x y]" with
 * selected or red, together with the PlayerPrefs each copy saves under "name_id_field". Editor
 * buys items and opens room 0's editor. Add places one copy through its inventory button, and
 * AcceptEdit or CancelEdit ends each edit. The tests cover copy ids, layers, rotations, reverting
 * invalid positions, inventory counts and rooms coming back after a restart.
 */
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Placing furniture, arranging it, and rooms coming back after a restart.</summary>
    public class FurnishTests : PlayerTest
    {
        // Screen points with the camera on room 0 at size 6.5: inside, outside, over the Restricted area.
        const string Inside = "983 665", Outside = "540 100", OverRestricted = "540 1680";

        /// <summary>A player past the tutorial owning these items, in room 0's editor (the shop's exit
        /// puts the home in SELECTROOM; the tap chooses the room).</summary>
        string Editor(params string[] owned)
        {
            // Set before the launch wait, so the home opens past the tutorial with these items in
            // inventory. Repeated names buy one copy each, so Desk, Desk shows x2.
            GameConstants.TutorialComplete = 1;
            foreach (string name in owned)
                GameConstants.instance.BuyFurniture(name);
            return Run("wait 6", "click MainMenu GoToOneHome", "wait 3", "click GameRoom ChangeGameStatus SELECTROOM", "tap Room[roomNum=0]", "state");
        }

        /// <summary>
        /// Clicks AddItemToRoom on the inventory button whose itemSprite is the name. The quotes
        /// keep the selector, whose names contain spaces, as one argument.
        /// </summary>
        static string Add(string name) => "click \"AddFurnitureButton[itemSprite=" + name + "]\" AddItemToRoom";

        /// <summary>
        /// The default of -9 means the key was never written. It differs from the -1 that a removal
        /// saves and from 0, the number of room 0.
        /// </summary>
        static int Saved(string name, int id, string field) => PlayerPrefs.GetInt(name + "_" + id + "_" + field, -9);

        /// <summary>
        /// "1" only when the collider is enabled and its object is active in the hierarchy, so a
        /// hidden view counts as off.
        /// </summary>
        static string On(Collider2D c) => c.enabled && c.gameObject.activeInHierarchy ? "1" : "0";

        const string Desk = "Basic Desk_600", Blue = "Light Blue Wall_700", Green = "Green Wall_700", Chair = "Chair Backview_200";

        [Fact]
        public void PlaceFurnitureAndSwapAWallTwice()
        {
            string state = Editor(Desk, Desk, Blue, Green);
            Assert.Contains("home: EDITINGROOM, room 0", state);
            Assert.Contains("itemImage [Basic Desk_600]\n            itemCountText: \"x2\"", state.Replace("\r", ""));

            // The added copy gets id 1, layer 0, the room origin and the selection, and its roomId
            // of 0 is saved before any Accept.
            state = Run(Add(Desk), "state");
            Assert.Contains("home: EDITINGITEM, room 0, camera", state);
            Assert.Contains("Basic Desk_600(Clone) [id 1, layer 0, rotation 0, at 0 0, selected]", state);
            Assert.Contains("Basic Desk_600 x2 (1 unplaced)", state);
            Assert.Equal(0, Saved(Desk, 1, "roomId"));

            // Walls go on layer 2, and only one wall stays placed: adding green sends blue back to
            // inventory and saves its roomId as -1.
            state = Run("click EditRoom AcceptEdit", Add(Blue), "click EditRoom AcceptEdit", Add(Green), "click EditRoom AcceptEdit", "state");
            Assert.Contains("Green Wall_700(Clone) [id 1, layer 2", state);
            Assert.DoesNotContain("Light Blue Wall_700(Clone)", state);
            Assert.Contains("Light Blue Wall_700 x1 (1 unplaced)", state);
            Assert.Equal(-1, Saved(Blue, 1, "roomId"));

            // Swapping back does the reverse, and no exception is logged.
            state = Run(Add(Blue), "click EditRoom AcceptEdit", "state");
            Assert.Contains("Light Blue Wall_700(Clone) [id 1", state);
            Assert.DoesNotContain("Green Wall_700(Clone)", state);
            Assert.Contains("Green Wall_700 x1 (1 unplaced)", state);
            Assert.Equal(-1, Saved(Green, 1, "roomId"));
            Assert.DoesNotContain("Exception", state);
        }

        [Fact]
        public void ArrangeFurniture()
        {
            Editor(Desk, Desk, Desk);
            // The second copy becomes id 2. Raising, rotating and dragging id 1 to Inside gives
            // layer 1, rotation 1, at 3 -2.
            string state = Run(Add(Desk), "click EditRoom AcceptEdit", Add(Desk), "click EditRoom AcceptEdit",
                "tap Item[itemId=1]", "click EditRoom ChangeItemLayer true", "click EditRoom RotateObject", "drag Item[itemId=1] " + Inside, "state");
            Assert.Contains("[id 1, layer 1, rotation 1, at 3 -2, selected]", state);
            Assert.Contains("[id 2, layer 0, rotation 0, at 0 0]", state);

            Run("click EditRoom AcceptEdit");
            Assert.Equal(1, Saved(Desk, 1, "layerID"));
            Assert.Equal(1, Saved(Desk, 1, "rotationID"));
            Assert.Equal(0, Saved(Desk, 2, "layerID"));

            // A drag outside the room marks the item red. Accept then returns it to its last
            // accepted position, 0 0.
            state = Run("tap Item[itemId=2]", "drag Item[itemId=2] " + Outside, "state");
            Assert.Contains("[id 2, layer 0, rotation 0, at 0 -5.82, red]", state);
            state = Run("click EditRoom AcceptEdit", "state");
            Assert.Contains("[id 2, layer 0, rotation 0, at 0 0]", state);

            // CancelEdit undoes the layer change and leaves the other desk as it was.
            state = Run("tap Item[itemId=2]", "click EditRoom ChangeItemLayer true", "click EditRoom CancelEdit", "state");
            Assert.Contains("[id 1, layer 1, rotation 1, at 3 -2]", state);
            Assert.Contains("[id 2, layer 0, rotation 0, at 0 0]", state);

            // Removal drops the copy from the room, returns it to inventory with roomId -1, and
            // goes back to EDITINGROOM.
            state = Run("tap Item[itemId=2]", "click EditRoom RemoveItemFromRoom", "state");
            Assert.DoesNotContain("[id 2,", state);
            Assert.Contains("Basic Desk_600 x3 (2 unplaced)", state);
            Assert.Equal(-1, Saved(Desk, 2, "roomId"));
            Assert.Contains("home: EDITINGROOM", state);
        }

        [Fact]
        public void RoomsComeBackAfterARestart()
        {
            // Ids are kept per furniture name, so the desk and the chair are both id 1.
            Editor(Desk, Desk, Chair);
            Run(Add(Desk), "click EditRoom AcceptEdit", Add(Chair), "click EditRoom ChangeItemLayer false", "click EditRoom RotateObject",
                "click EditRoom RotateObject", "click EditRoom RotateObject", "drag \"Chair Backview_200(Clone)\" " + Inside, "click EditRoom AcceptEdit");
            Restart();
            string state = Run("wait 6", "click MainMenu GoToOneHome", "wait 3", "state");
            // The desk was added at layer 0 but reads 1 after the restart, beneath the lowered
            // chair at 0. Three rotations bring the chair to rotation 3, which shows its other
            // view.
            Assert.Contains("Basic Desk_600(Clone) [id 1, layer 1, rotation 0, at 0 0]", state);
            Assert.Contains("Chair Backview_200(Clone) [id 1, layer 0, rotation 3 (other view), at 3 -2]", state);
            Assert.Contains("Basic Desk_600 x2 (1 unplaced)", state);
            Assert.Equal(2, GameRoom.instance.allRooms[0].allItems.Count);
        }

        [Fact]
        public void NewCopiesTakeTheLowestFreeIdAcrossRooms()
        {
            // Coins are set first, so room 1 can be unlocked when it is tapped later.
            GameConstants.Coins = 1000;
            Editor(Desk, Desk, Desk);
            // Removing ids 1 and 2 leaves only id 3 placed.
            Run(Add(Desk), "click EditRoom AcceptEdit", Add(Desk), "click EditRoom AcceptEdit", Add(Desk), "click EditRoom AcceptEdit",
                "tap Item[itemId=1]", "click EditRoom RemoveItemFromRoom", "tap Item[itemId=2]", "click EditRoom RemoveItemFromRoom");
            Assert.Equal(-1, Saved(Desk, 1, "roomId"));

            // Room 1: unlocked from SELECTROOM, a copy placed there takes id 1.
            string state = Run("click GameRoom ChangeGameStatus SELECTROOM", "tap Room[roomNum=1]", Add(Desk), "click EditRoom AcceptEdit", "state");
            Assert.Contains("home: EDITINGROOM, room 1", state);
            Assert.Equal(1, Saved(Desk, 1, "roomId"));
            Assert.Equal(0, Saved(Desk, 1, "layerID"));

            // Back in room 0, with ids 1 (room 1) and 3 (room 0) placed, the next copy is 2.
            Run("click GameRoom ChangeGameStatus SELECTROOM", "tap Room[roomNum=0]", Add(Desk));
            // Ids are counted across rooms: 1 is in room 1 and 3 is in room 0, so 2 is the lowest
            // free id. It is saved on layer 1, above id 3 at 0.
            Assert.Equal(2, GameRoom.instance.currentSelectedItem.itemId);
            Assert.Equal(0, Saved(Desk, 2, "roomId"));
            Assert.Equal(1, Saved(Desk, 2, "layerID"));
        }

        [Fact]
        public void AddingWithNothingLeftDoesNothing()
        {
            Editor(Desk);
            // The button is taken before the last copy is placed, so it can still be called with
            // none left.
            var button = (AddFurnitureButton)Commands.Target("AddFurnitureButton[itemSprite=" + Desk + "]");
            Run(Add(Desk), "click EditRoom AcceptEdit");
            // Called with an empty inventory: no item is added, the status stays EDITINGROOM, and
            // the "No items to place" text appears.
            string state = Run(() => { button.AddItemToRoom(); Engine.Frame(); });
            Assert.Single(GameRoom.instance.allRooms[0].allItems);
            Assert.Equal(0, GameConstants.instance.GetFurnitureCountInInventory(Desk));
            Assert.Equal(GameRoom.GameStatus.EDITINGROOM, GameRoom.instance.currentGameStatus);
            Assert.Contains("noItemToPlaceText: \"No items to place\"", Run("state"));
            Assert.DoesNotContain("Exception", state);
        }

        [Fact]
        public void LayersStopOneAboveTheTopAndOneBelowTheBottom()
        {
            Editor(Desk, Desk);
            // The second copy is added on top at layer 1.
            Run(Add(Desk), "click EditRoom AcceptEdit", Add(Desk));
            Item top = GameRoom.instance.currentSelectedItem, bottom = GameRoom.instance.allRooms[0].allItems[0];
            // Raising twice stops at 2, one above the top.
            Run("click EditRoom ChangeItemLayer true", "click EditRoom ChangeItemLayer true");
            Assert.Equal((0, 2), (bottom.layerId, top.layerId));
            // Lowering the bottom twice stops at -1, one below, and the sprite's sortingOrder
            // follows layerId.
            Run("click EditRoom AcceptEdit", "tap Item[itemId=1]", "click EditRoom ChangeItemLayer false", "click EditRoom ChangeItemLayer false");
            Assert.Equal((-1, 2), (bottom.layerId, top.layerId));
            Assert.Equal(-1, bottom.GetComponent<SpriteRenderer>().sortingOrder);
        }

        [Fact]
        public void RotationStepsByKindAndTheShownViewTakesTheCollider()
        {
            Editor(Desk, Chair);
            // The desk has two rotations: two steps return to 0, and rotation 1 is drawn by
            // flipping the sprite.
            Run(Add(Desk), "click EditRoom RotateObject", "click EditRoom RotateObject");
            Assert.Equal(0, GameRoom.instance.currentSelectedItem.thisItem.rotationID);
            Run("click EditRoom RotateObject");
            Assert.True(GameRoom.instance.currentSelectedItem.GetComponent<SpriteRenderer>().flipX);

            Run("click EditRoom AcceptEdit", Add(Chair));
            Item chair = GameRoom.instance.currentSelectedItem;
            var seen = Enumerable.Range(0, 4).Select(_ =>
            {
                Run("click EditRoom RotateObject");
                // Encodes rotation, view and both collider states. For example "2b01" is rotation
                // 2 with the other part shown and only its collider on.
                return chair.thisItem.rotationID + (chair.otherPart.activeSelf ? "b" : "f")
                    + On(chair.GetComponent<Collider2D>()) + On(chair.otherPart.GetComponent<Collider2D>());
            });
            Assert.Equal("1f10 2b01 3b01 0f10", string.Join(" ", seen));
        }

        [Fact]
        public void DraggingSwitchesOtherCollidersOffAndARedItemIsReverted()
        {
            Editor(Desk, Desk);
            Run(Add(Desk), "click EditRoom AcceptEdit", Add(Desk), "click EditRoom AcceptEdit", "tap Item[itemId=2]");
            Item other = GameRoom.instance.allRooms[0].allItems[0], dragged = GameRoom.instance.currentSelectedItem;
            Run(() =>
            {
                // The button is held down and the private OnMouseDrag is called through
                // reflection, as a drag in progress.
                Input.SetMouseButton(0, true);
                typeof(Item).GetMethod("OnMouseDrag", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dragged, null);
                Engine.Frame();
            });
            // While the button is held, only the dragged item's collider is on; releasing turns
            // the other collider back on.
            Assert.False(other.GetComponent<Collider2D>().enabled);
            Assert.True(dragged.GetComponent<Collider2D>().enabled);
            Run(() => { Input.SetMouseButton(0, false); Engine.Frame(); });
            Assert.True(other.GetComponent<Collider2D>().enabled);

            // A drop over the Restricted area marks the item red.
            string state = Run("drag Item[itemId=2] " + OverRestricted, "state");
            Assert.Contains("[id 2, layer 1, rotation 0, at 0 4.88, red]", state);
            // Accept reverts the red item to white at its local origin and saves y as 0.
            Run("click EditRoom AcceptEdit");
            Assert.Equal(Color.white, dragged.GetComponent<SpriteRenderer>().color);
            Assert.Equal(Vector3.zero, dragged.transform.localPosition);
            Assert.Equal(0f, PlayerPrefs.GetFloat(Desk + "_2_y", -9));
        }
    }
}

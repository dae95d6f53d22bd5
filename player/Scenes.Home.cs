/*
 * Builds the menu, loading and home scenes in code: each builder makes objects, adds the game's
 * components and fills their fields before Placeholders runs on the roots. Background supplies the
 * colour changer that both the menu and the home use. In the home, the rooms are made before
 * GameRoom, and each room's dependents are linked only once every room exists. The camera, the
 * rooms' colliders and the object names set here are what Commands' Tap, Target and State read.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The first scene: the launch reset, the persistent object with the ad, audio, timer and XP
        /// managers, the menu and its background.
        /// </summary>
        static void BuildMainMenu()
        {
            Add<TutorialResetData>();
            // One persistent object carries the audio, timer, XP and other managers together.
            GameObject persistent = Make("DontDestroy", null, typeof(DontDestroy), typeof(AudioManager), typeof(CountDownTimer1), typeof(CountDownTimer2),
                typeof(CountDownTimerRoom2), typeof(CountDownTimerRoom3), typeof(CountDownTimerRoom4), typeof(XPRewardsManager), typeof(ScreenshotNow));
            MainMenu menu = Add<MainMenu>();
            menu.loadingPanel = Make("loadingPanel", menu.transform);
            menu.areYouSurePanel = Make("areYouSurePanel", menu.transform);
            // The confirmation panel and the secondary background start hidden.
            menu.areYouSurePanel.SetActive(false);
            menu.secondaryBG = Make("secondaryBG", menu.transform);
            menu.secondaryBG.SetActive(false);
            BGChanger bg = Background(menu.transform);
            // State reads this single menu image as bgsMainMenu[0] outside the home.
            bg.bgsMainMenu = new[] { Add<Image>(menu.transform, "menuBackground") };
            menu.loadingRoom = Add<Image>(menu.loadingPanel.transform, "loadingRoom");
            menu.loadingRoomSprites = Enumerable.Range(0, 3).Select(i => new Sprite { name = "Loading room " + i }).ToArray();
            Placeholders(menu.gameObject);
            Placeholders(persistent);
        }

        /// <summary>The background changer with its six colours.</summary>
        static BGChanger Background(Transform parent)
        {
            BGChanger bg = Add<BGChanger>(parent);
            // The six sprites pair by index with the six colours below.
            bg.allBgs = Enumerable.Range(0, 6).Select(i => new Sprite { name = "Background " + i }).ToArray();
            bg.bgMatchColors = new[] { Color.white, Color.red, Color.green, Color.blue, Color.yellow, Color.black };
            // State reads this renderer's sprite while in the home.
            bg.BG = Add<SpriteRenderer>(bg.transform, "BG");
            return bg;
        }

        /// <summary>The loading screen shown over a scene change.</summary>
        static void BuildLoading()
        {
            Placeholders(Add<Loading>().gameObject);
        }

        /// <summary>
        /// The home: the camera, the rooms on their grid with their dependent rooms, the main UI,
        /// the room editor, the tutorial and the embedded furniture shop.
        /// </summary>
        static void BuildGameRoom()
        {
            GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(CameraHandler));
            cam.tag = "MainCamera";
            // A z of -10 keeps the camera in front of the z 0 plane, and the orthographic size
            // sets a half-height of 13 world units.
            cam.transform.position = new Vector3(0, 0, -10);
            cam.GetComponent<Camera>().orthographicSize = 13;

            Add<ItemInventory>().allItems = Catalogue.ToArray();
            // The rooms come before GameRoom, so the default room is unlocked (its Start) before the
            // home view is first shown (GameRoom's Start), which hides a room not eligible to unlock.
            int[][] dependents = { new[] { 1, 2 }, new[] { 3 }, new[] { 4 }, new[] { 5 }, new[] { 5 }, new int[0] };
            Room[] rooms = new Room[dependents.Length];
            for (int i = 0; i < dependents.Length; i++)
            {
                GameObject go = Make("Room " + i, null);
                Make("Room view", go.transform);
                // Rooms lie in rows of three: x is -18, 0 or 18 and y is 0 or -12, so room 4 sits
                // at (0, -12).
                go.transform.position = new Vector3(i % 3 * 18 - 18, -(i / 3) * 12, 0);
                // The collider makes ScreenPoint treat the room as a world object, so a tap lands
                // on its projected position.
                go.AddComponent<PolygonCollider2D>().size = new Vector2(16, 10);
                Room room = go.AddComponent<Room>();
                room.roomNum = i;
                // Only room 0 starts unlocked.
                room.isUnlockedByDefault = i == 0;
                Make("Rename", go.transform, typeof(Image), typeof(Button));
                room.roomNameText = Add<Text>(go.transform, "roomNameText");
                room.costLabel = Make("costLabel", go.transform);
                room.costToUnlockText = Add<Text>(room.costLabel.transform, "costToUnlockText");
                room.editIcon = Make("editIcon", go.transform);
                room.editIcon.SetActive(false);
                rooms[i] = room;
            }
            GameRoom gameRoom = Add<GameRoom>();
            gameRoom.allRooms = rooms;
            // Each entry lists the rooms that depend on room i: room 0 has rooms 1 and 2, room 1
            // has 3, room 2 has 4, rooms 3 and 4 have 5, and room 5 has none.
            for (int i = 0; i < dependents.Length; i++)
                gameRoom.allRooms[i].dependentRooms = dependents[i].Select(d => gameRoom.allRooms[d]).ToArray();

            // A strip inside room 0 along its top edge where furniture may not go, its marker drawn over the furniture.
            GameObject restricted = Make("Restricted area", null, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(RestrictedArea));
            restricted.tag = "Restricted";
            // Room 0 is at x -18. A strip 1 unit high centred at y 4.5 spans y 4 to 5, the top of
            // a 10-high area centred at y 0.
            restricted.transform.position = new Vector3(-18, 4.5f, 0);
            restricted.GetComponent<BoxCollider2D>().size = new Vector2(16, 1);
            // A sorting order of 100 draws the marker over the furniture.
            restricted.GetComponent<SpriteRenderer>().sortingOrder = 100;

            GameObject canvas = Make("Canvas", null, typeof(Canvas));
            UIManager ui = Add<UIManager>(canvas.transform);
            ui.notEnoughCoinsPanel = Make("notEnoughCoinsPanel", ui.transform);
            ui.notEnoughCoinsPanel.SetActive(false);
            ui.roomNameEditBox = Make("roomNameEditBox", ui.transform);
            ui.roomNameInput = Add<InputField>(ui.roomNameEditBox.transform, "roomNameInput");
            // The not-enough-coins panel and the rename box start hidden.
            ui.roomNameEditBox.SetActive(false);
            ui.dealsButton = Make("dealsButton", ui.transform, typeof(Button));
            ui.topMainPanel = Make("topMainPanel", ui.transform);
            ui.coinsValueText = Add<Text>(ui.topMainPanel.transform, "coinsValueText");
            ui.gemsValueText = Add<Text>(ui.topMainPanel.transform, "gemsValueText");
            ui.livesCountText = Add<Text>(ui.topMainPanel.transform, "livesCountText");
            ui.livesTimerText = Add<Text>(ui.topMainPanel.transform, "livesTimerText");

            EditRoom edit = Add<EditRoom>(canvas.transform);
            // The add-furniture button is made with Engine.CreatePrefab and stored in
            // addItemButton, not placed under the canvas.
            GameObject addButton = Engine.CreatePrefab("AddFurnitureButton");
            addButton.AddComponent<Button>();
            AddFurnitureButton afb = addButton.AddComponent<AddFurnitureButton>();
            afb.itemImage = Add<Image>(addButton.transform, "itemImage");
            afb.itemImage.gameObject.AddComponent<Animator>();
            Placeholders(addButton);
            edit.addItemButton = addButton;
            edit.scrollViewItems = Make("scrollViewItems", edit.transform);
            edit.buttonContainer = Make("buttonContainer", edit.scrollViewItems.transform).transform;
            edit.editOptions = Make("editOptions", edit.transform);
            edit.revertButton = Make("revertButton", edit.editOptions.transform, typeof(Button));
            edit.acceptButton = Make("acceptButton", edit.editOptions.transform, typeof(Button));
            edit.noItemToPlaceText = Make("noItemToPlaceText", edit.scrollViewItems.transform, typeof(Text));
            edit.noItemToPlaceText.GetComponent<Text>().text = "No items to place";
            // The item list and the edit options stay hidden until editing.
            edit.scrollViewItems.SetActive(false);
            edit.editOptions.SetActive(false);

            Tutorials tutorials = Add<Tutorials>(canvas.transform);
            tutorials.tutorialRoom = gameRoom.allRooms[0];
            tutorials.tutorialMain = Make("tutorialMain", tutorials.transform);
            // Six pages share five intro texts, so page 5 gets none.
            tutorials.tutorialPages = new GameObject[6];
            tutorials.introTexts = new GameObject[5];
            for (int i = 0; i < tutorials.tutorialPages.Length; i++)
            {
                tutorials.tutorialPages[i] = Make("tutorialPage" + i, tutorials.tutorialMain.transform);
                tutorials.tutorialPages[i].SetActive(false);
                if (i < tutorials.introTexts.Length)
                {
                    tutorials.introTexts[i] = Make("introText" + i, tutorials.tutorialPages[i].transform, typeof(Text), typeof(UITextTypeWriter));
                    tutorials.introTexts[i].GetComponent<Text>().text = "Tutorial text " + i;
                }
            }
            // The typewriter for the second intro text becomes tut1Text.
            tutorials.tut1Text = tutorials.introTexts[1].GetComponent<UITextTypeWriter>();
            tutorials.firstScroll = Add<ScrollRect>(tutorials.transform, "firstScroll");
            Hidden(tutorials, tutorials.transform, "whereDitItGoText", "tutorialLayerUp", "tutorialLayerUpText", "tutorialRotate", "tutorialRotateText",
                "tutorialDrag", "tutorialDragText", "amazingText", "furnitureButton", "furnitureHand", "exitHand", "editHand", "addFurnitureHand", "handSelectRoom",
                "tutorialExitButton", "tutorialEditButton", "blockExitButton", "blockEditButton", "redMarker", "blackDragLong", "blackDragShort");
            // The hand points at the tutorial's furniture button and goes with it.
            tutorials.furnitureHand.transform.SetParent(tutorials.furnitureButton.transform, false);
            tutorials.tutorialBlack = Make("tutorialBlack", tutorials.transform).GetComponent<RectTransform>();
            tutorials.tutorialBlack.gameObject.SetActive(false);
            // The edit panel's revert and accept buttons, hidden while the tutorial runs.
            tutorials.cancelEditButton = edit.revertButton;
            tutorials.applyEditButton = edit.acceptButton;

            // The embedded store starts hidden, and the home's own colour changer gets the store's
            // Image.
            Store store = MakeStore(canvas.transform);
            store.gameObject.SetActive(false);
            BGChanger bg = Background(canvas.transform);
            bg.storePanelImage = store.GetComponent<Image>();

            // Placeholders runs last on each root, after every field above has been set.
            foreach (Room room in gameRoom.allRooms)
                Placeholders(room.gameObject);
            Placeholders(canvas);
            Placeholders(cam);
        }
    }
}

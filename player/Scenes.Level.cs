/*
 * Builds the match-three level scene in code, making the objects the level's scripts bind and
 * wiring them into one gui_script. BuildGame first sets up the engine object and the level list,
 * then builds the canvas with its pages, popups and panels. Along the way it registers the booster
 * button prefab and three booster prefabs with Content. Every page except the start popup is
 * switched off, so the popup is what shows first. Placeholders runs last, so it blanks only the
 * references the builder left unset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The match-three level screen: the engine's assistants with the level designs, its pages
        /// (the start popup, Field with the booster panels, YouWin, YouLose), gui_script with its
        /// panels, the goal counter and the more-games offer. The engine's level map is not rebuilt:
        /// the scene opens with the player's level selected, and Play (StartLevelButton) starts it.
        /// </summary>
        static void BuildGame()
        {
            GameObject engine = Make("Engine", null, typeof(ProfileAssistant), typeof(AudioAssistant), typeof(LocalizationAssistant), typeof(LevelAssistant));
            LevelAssistant levels = engine.GetComponent<LevelAssistant>();
            // Designs are numbered 1 to maxNumberOfMatch3Levels (350), so the lookup below finds
            // the design whose number equals GameConstants.Level. A saved Level above 350 finds
            // none.
            levels.designs = Enumerable.Range(1, GameConstants.maxNumberOfMatch3Levels).Select(n => new LevelDesign { number = n }).ToList();
            // The engine's level map, not rebuilt, would select the player's level as the screen opens.
            LevelAssistant.selected = levels.designs.Find(d => d.number == GameConstants.Level);

            // The canvas root carries gui_script on a child named "gui_script", because Add falls
            // back to the type name when no name is given.
            GameObject canvas = Make("Canvas", null, typeof(Canvas));
            gui_script gui = Add<gui_script>(canvas.transform);
            gui.bg = Add<Image>(canvas.transform, "bg");

            // Every page is a child of this UIAssistant object, so its pages are Field, YouWin,
            // YouLose and the start popup.
            UIAssistant pages = Add<UIAssistant>(canvas.transform, "Pages");
            gui.startPopUp = Make("startPopUp", pages.transform, typeof(BoosterMenu)).GetComponent<RectTransform>();
            // Play has no field of its own; the StartLevelButton on it starts the selected level.
            Make("Play", gui.startPopUp, typeof(Button), typeof(StartLevelButton));
            gui.exitButtonStartScreen = Make("exitButtonStartScreen", gui.startPopUp, typeof(Button));
            Transform field = Make("Field", pages.transform).transform;
            // Field starts inactive, while the start popup is left active.
            field.gameObject.SetActive(false);
            // One prefab instance is shared by both panels, so a change to it shows in both.
            BoosterButton button = BoosterButtonPrefab();
            Boosters(field, BoosterPanel.Type.MultipleUse, button);
            Boosters(field, BoosterPanel.Type.SingleUse, button);
            // One booster of each kind the scripts price: hammer and shuffle spent on one move, the ball over several.
            foreach (var (name, id, single) in new[] { ("Magic Hammer", ItemID.glove, true), ("Magic Shuffle", ItemID.tornado, true), ("Magic Ball", ItemID.firework, false) })
            {
                GameObject booster = Engine.CreatePrefab(name);
                // The flag picks the component. For example, ("Magic Ball", firework, false) gets
                // MultipleUseBooster, and the two true entries get SingleUseBooster.
                IBooster kind = single ? booster.AddComponent<SingleUseBooster>() : booster.AddComponent<MultipleUseBooster>();
                kind.itemID = id;
                // A blank sprite that only carries the booster's name, so the icon is never null.
                kind.icon = new Sprite { name = name };
                Content.Register(booster);
            }
            TargetCounterColor goal = Add<TargetCounterColor>(field, "TargetCounterColor");
            Make("chip", goal.transform, typeof(Image), typeof(SetSpriteColor));
            // One icon object per ItemColor name, in Enum.GetNames order, all hidden below. The
            // counter shows an icon itself when a goal needs it.
            goal.icons = System.Enum.GetNames(typeof(ItemColor)).Select(c => Make(c, goal.transform)).ToArray();
            foreach (GameObject icon in goal.icons)
                icon.SetActive(false);
            gui.pauseButton = Make("pauseButton", field, typeof(Button));
            gui.pauseOverlayButton = Make("pauseOverlayButton", field, typeof(Button));
            // The overlay starts hidden, so only pauseButton is visible during play.
            gui.pauseOverlayButton.SetActive(false);
            gui.livesBar = Make("livesBar", field);
            gui.skipButton = Make("skipButton", field, typeof(Button));

            Transform win = Make("YouWin", pages.transform).transform;
            gui.winPopUp = Make("winPopUp", win).GetComponent<RectTransform>();
            gui.currentCoins_text = Add<Text>(gui.winPopUp, "currentCoins_text");
            // x2Obj is unset at this point, so Hidden creates it under winPopUp and switches it
            // off.
            Hidden(gui, gui.winPopUp, "x2Obj");
            win.gameObject.SetActive(false);
            Transform lose = Make("YouLose", pages.transform).transform;
            gui.losePopUp = Make("losePopUp", lose).GetComponent<RectTransform>();
            gui.outOfMovesLevelNum = Add<Text>(gui.losePopUp, "outOfMovesLevelNum");
            gui.loseRestartButton = Make("loseRestartButton", gui.losePopUp, typeof(Button)).GetComponent<RectTransform>();
            gui.loseExitButton = Make("loseExitButton", gui.losePopUp, typeof(Button)).GetComponent<RectTransform>();
            // Moves the lose popup's exit button to (180, -300) from its anchor.
            gui.loseExitButton.anchoredPosition = new Vector2(180, -300);
            lose.gameObject.SetActive(false);

            gui.pausePanel = Make("pausePanel", canvas.transform);
            gui.pauseLayout = Make("pauseLayout", gui.pausePanel.transform).transform;
            gui.quitPanelLevelnum = Add<Text>(gui.pauseLayout, "quitPanelLevelnum");
            foreach (string sound in new[] { "sfxOnButton", "sfxOffButton", "musicOnButton", "musicOffButton" })
                typeof(gui_script).GetField(sound).SetValue(gui, Make(sound, gui.pauseLayout, typeof(Button)));
            gui.notificationPanel = Make("notificationPanel", canvas.transform);
            gui.nofiticationText = Add<Text>(gui.notificationPanel.transform, "nofiticationText");
            gui.gameWinScreenLowEnd = Make("gameWinScreenLowEnd", canvas.transform);
            gui.coinsLowEnd = Add<Text>(gui.gameWinScreenLowEnd.transform, "coinsLowEnd");
            gui.x20ObjLowEnd = Make("x20ObjLowEnd", gui.gameWinScreenLowEnd.transform);
            // pausePanel, notificationPanel and gameWinScreenLowEnd were set above and are hidden
            // where they are. The other named fields get new hidden objects under the canvas if
            // they are still unset.
            Hidden(gui, canvas.transform, "pausePanel", "quitConfirmation", "notificationPanel", "notificationPermissionPanel", "notEnoughLivesPanel",
                "newLevelComingSoon", "gameWinScreenLowEnd", "gameLoseScreenLowEnd");

            gui.endMoreGames = MakeEndMoreGames(canvas.transform).gameObject;

            // Must stay last, after every field is wired, so it fills only the gaps.
            Placeholders(canvas);
        }

        /// <summary>The booster button prefab, registered with the engine's content by its name.</summary>
        static BoosterButton BoosterButtonPrefab()
        {
            GameObject prefab = Engine.CreatePrefab("BoosterButton");
            prefab.AddComponent<Button>();
            BoosterButton b = prefab.AddComponent<BoosterButton>();
            b.icon = Add<Image>(prefab.transform, "icon");
            b.counter = Add<Text>(prefab.transform, "counter");
            b.title = Add<Text>(prefab.transform, "title");
            // The description and header texts carry Localize components.
            b.description = Make("description", prefab.transform, typeof(Text), typeof(I2.Loc.Localize)).GetComponent<Text>();
            b.buyPanel = Make("buyPanel", prefab.transform, typeof(Animator));
            b.header = Make("header", b.buyPanel.transform, typeof(Text), typeof(I2.Loc.Localize)).GetComponent<Text>();
            b.buyValue = Add<Text>(b.buyPanel.transform, "buyValue");
            // The Buy button is not stored in a field; it sits inside buyPanel alongside buyValue.
            Make("Buy", b.buyPanel.transform, typeof(Button));
            // Placeholders runs before registration, so the registered prefab already has its
            // blanks filled.
            Placeholders(prefab);
            Content.Register(prefab);
            return b;
        }

        static void Boosters(Transform parent, BoosterPanel.Type type, BoosterButton button)
        {
            // The object name includes the type, for example "BoosterPanel SingleUse".
            BoosterPanel panel = Make("BoosterPanel " + type, parent, typeof(LayoutGroup), typeof(BoosterPanel)).GetComponent<BoosterPanel>();
            panel.type = type;
            panel.button = button;
        }
    }
}

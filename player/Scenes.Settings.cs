using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The other games the level screen's end panel offers in turn (inspector values).</summary>
        static readonly string[] endGames = { "tubetycoon", "petpugs", "cathomedesign" };

        /// <summary>
        /// The settings screen, opened additively over the room: the sound and music on/off buttons,
        /// the share, sync and web view panels, and the camera it finds on waking.
        /// </summary>
        static void BuildSettings()
        {
            Settings settings = Add<Settings>(Make("Canvas", null, typeof(Canvas)).transform);
            foreach (string name in new[] { "sfxOnButton", "sfxOffButton", "musicOnButton", "musicOffButton" })
                typeof(Settings).GetField(name).SetValue(settings, Make(name, settings.transform, typeof(Image), typeof(Button)));
            settings.signInStatus = Add<Text>(settings.transform, "signInStatus");
            Hidden(settings, settings.transform, "inlinewebView", "sharePanel", "syncPanel");
            settings.line = Make("line", settings.transform);
            settings.Came = Camera.main;
            settings.shareImage = new Texture2D(512, 512) { name = "share_img" };
            Placeholders(settings.transform.root.gameObject);
        }

        /// <summary>The more-games screen: its buttons call MoreGames' links and ExitMoreGames.</summary>
        static void BuildMoreGames()
        {
            Placeholders(Add<MoreGames>(Make("Canvas", null, typeof(Canvas)).transform).transform.root.gameObject);
        }

        /// <summary>
        /// The level screen's end panel (gui_script.endMoreGames), hidden until the level shows it:
        /// its icon and the games it rotates through, as the inspector fills them.
        /// </summary>
        public static EndMoreGames MakeEndMoreGames(Transform parent)
        {
            EndMoreGames end = Add<EndMoreGames>(parent, "endMoreGames");
            end.gameIcon = Add<Image>(end.transform, "gameIcon");
            Make("playButton", end.transform, typeof(Image), typeof(Button));
            end.allGamesInfo = endGames.Select(game => new MoreGamesInfo
            {
                gameIcon = new Sprite { name = game },
                gameUrlAndroid = "http://links.example/" + game,
            }).ToArray();
            end.gameObject.SetActive(false);
            return end;
        }
    }
}

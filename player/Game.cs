using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>
    /// Starts and stops the game the way the engine's player does: every scene the code loads gets
    /// its builder, and the first scene, MainMenu, opens with the persistent object.
    /// </summary>
    public static class Game
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>
        /// The scripts' statics as they stand before the first launch, and the match-three engine
        /// stand-in's (its profile, session and delegates).
        /// </summary>
        static readonly Dictionary<FieldInfo, object> firstValues = typeof(DontDestroy).Assembly.GetTypes()
            .Concat(typeof(CurrentUser).Assembly.GetTypes().Where(t => t.Namespace == null || t.Namespace == "Yurowm.GameCore"))
            .Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .ToDictionary(f => f, f => f.GetValue(null));

        public static void Start()
        {
            Scenes.RegisterAll();
            SceneManager.LoadScene("MainMenu");
            Engine.Frame(FrameTime);
        }

        /// <summary>The player closing: the game is left as on a phone and PlayerPrefs are written.</summary>
        public static void Quit()
        {
            Leave();
            PlayerPrefs.Save();
        }

        /// <summary>Leaving the game, as a phone does: it loses the focus, then pauses.</summary>
        public static void Leave()
        {
            Engine.ApplicationFocus(false);
            Engine.ApplicationPause(true);
        }

        /// <summary>Coming back to the game: it unpauses, then gets the focus.</summary>
        public static void Return()
        {
            Engine.ApplicationPause(false);
            Engine.ApplicationFocus(true);
        }

        /// <summary>
        /// A new launch in the same process: the old objects go, the scripts' statics get their
        /// first values back and PlayerPrefs are read again from the file.
        /// </summary>
        public static void Restart()
        {
            Quit();
            Fresh();
        }

        /// <summary>A launch with the scripts' statics at their first values and PlayerPrefs as saved.</summary>
        public static void Fresh()
        {
            Engine.Reset();
            foreach (var first in firstValues)
                first.Key.SetValue(null, first.Value);
            PlayerPrefs.Reload();
            Start();
        }
    }
}

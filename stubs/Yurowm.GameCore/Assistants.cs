// Stand-in for the match-three engine's assistants (scene singletons reached through
// MonoBehaviourAssistant<T>.main): profile, UI pages, audio, localization and level designs.
using System.Collections.Generic;
using UnityEngine;

namespace Yurowm.GameCore
{
    public class MonoBehaviourAssistant<T> : MonoBehaviour where T : MonoBehaviourAssistant<T>
    {
        /// <summary>The one T in the loaded scenes, or null.</summary>
        public static T main
        {
            get { return FindObjectOfType<T>(); }
        }
    }

    /// <summary>Loads the saved profile into CurrentUser.main as the level scene starts.</summary>
    public class ProfileAssistant : MonoBehaviourAssistant<ProfileAssistant>
    {
        void Awake()
        {
            CurrentUser.main = UserUtils.ReadProfileFromDevice();
        }
    }

    /// <summary>The level screen's pages are the children of this object; one is shown at a time.</summary>
    public class UIAssistant : MonoBehaviourAssistant<UIAssistant>
    {
        public void HideAll(bool immediate)
        {
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(false);
        }

        public void ShowPage(string name)
        {
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(transform.GetChild(i).name == name);
        }
    }

    /// <summary>Plays no sound; keeps the effects volume.</summary>
    public class AudioAssistant : MonoBehaviourAssistant<AudioAssistant>
    {
        public float sfxVolume = 1;

        public static void Shot(string clip)
        {
        }

        public void ChangeSFXVolume(float volume)
        {
            sfxVolume = volume;
        }
    }

    /// <summary>The engine's own text languages; index 1 is not named by the scripts.</summary>
    public class LocalizationAssistant : MonoBehaviourAssistant<LocalizationAssistant>
    {
        public List<string> languages = new List<string> { "English", "Italian", "French", "Portuguese", "German", "Spanish" };
        public string language = "English";

        public void LearnLanguage(string language)
        {
            this.language = language;
        }
    }

    /// <summary>The level designs (filled by the host, as the engine's level files would) and the selected one.</summary>
    public class LevelAssistant : MonoBehaviourAssistant<LevelAssistant>
    {
        public List<LevelDesign> designs = new List<LevelDesign>();
        public static LevelDesign selected;

        public static void SelectDesign(int number)
        {
            selected = main.designs.Find(x => x.number == number);
        }
    }

    public class LevelDesign
    {
        public int number;
        public int movesCount = 20;
        public bool sBoostersEnable = true;
        public bool mBoostersEnable = true;
        public List<ILevelGoal> goals = new List<ILevelGoal>();
    }
}

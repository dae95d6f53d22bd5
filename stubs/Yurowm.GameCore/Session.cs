// Stand-in for the match-three engine's level session: the session of the level being played, its
// rule, the level-end delegates, analytics, the level map and the start button. Game play itself is
// not rebuilt: the host calls into the level screen's scripts instead.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Yurowm.GameCore
{
    public class SessionInfo
    {
        public static SessionInfo current;

        public LevelDesign settings;
        public LevelRule rule;
        public IBooster mBooster;
        public bool boosterSelected;
        int movesCount;

        public SessionInfo(LevelDesign design)
        {
            settings = design;
            rule = new LevelRule(this);
            movesCount = design.movesCount;
        }

        public List<ILevelGoal> GetGoals()
        {
            return settings.goals;
        }

        public int GetMovesCount()
        {
            return movesCount;
        }

        public void AddMove()
        {
            movesCount++;
        }

        public void BurnMove()
        {
            movesCount--;
        }

        public string[] SessionEventKeys()
        {
            return new string[] { "Level:" + settings.number, "MovesLeft:" + movesCount };
        }

        /// <summary>No session is saved by this stand-in, so there is nothing to remove.</summary>
        public static void RemoveSavedSession()
        {
        }
    }

    public class LevelRule
    {
        SessionInfo session;
        public bool failed;

        public LevelRule(SessionInfo session)
        {
            this.session = session;
        }

        /// <summary>Ends the session as lost and shows the level screen's "YouLose" page.</summary>
        public void Fail()
        {
            failed = true;
            Debug.Log("Level " + session.settings.number + " failed");
            Project.onLevelEnd();
            MonoBehaviourAssistant<UIAssistant>.main.ShowPage("YouLose");
        }
    }

    public static class Project
    {
        public static Action onLevelComplete = delegate { };
        public static Action onLevelEnd = delegate { };

        public static void ClearDelegates()
        {
            onLevelComplete = delegate { };
            onLevelEnd = delegate { };
        }
    }

    /// <summary>Prints the events it would send.</summary>
    public static class BerryAnalytics
    {
        public static void Event(string name, params string[] parameters)
        {
            Debug.Log("BerryAnalytics: " + name + " " + string.Join(", ", parameters));
        }
    }

    /// <summary>There is no level map in this stand-in.</summary>
    public class LevelMapDisplayer : MonoBehaviour
    {
        public static void RefreshAll()
        {
        }
    }

    /// <summary>Starts a new session for the design LevelAssistant selected and shows the field.</summary>
    public class StartLevelButton : MonoBehaviour
    {
        public static StartLevelButton ins;

        /// <summary>The level screen opens with no level running.</summary>
        void Awake()
        {
            ins = this;
            SessionInfo.current = null;
        }

        public void OnClick()
        {
            SessionInfo.current = new SessionInfo(LevelAssistant.selected);
            MonoBehaviourAssistant<UIAssistant>.main.ShowPage("Field");
            Debug.Log("Level " + LevelAssistant.selected.number + " started");
        }
    }
}

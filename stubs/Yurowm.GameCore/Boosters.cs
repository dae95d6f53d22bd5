// Stand-in for the match-three engine's boosters and its content registry (prefabs by name).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Yurowm.GameCore
{
    public abstract class IBooster : MonoBehaviour
    {
        public ItemID itemID;
        public Sprite icon;
    }

    public abstract class ISingleUseBooster : IBooster
    {
    }

    public abstract class IMultipleUseBooster : IBooster
    {
    }

    /// <summary>A booster spent on one move.</summary>
    public class SingleUseBooster : ISingleUseBooster
    {
    }

    /// <summary>A booster that lasts several moves.</summary>
    public class MultipleUseBooster : IMultipleUseBooster
    {
    }

    public interface ILevelRuleExclusive
    {
        bool IsCompatibleWith(LevelRule rule);
    }

    public interface IGoalExclusive
    {
        bool IsCompatibleWithGoal(ILevelGoal goal);
    }

    /// <summary>Marks a field that picks one of Content's prefabs.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ContentSelector : Attribute
    {
    }

    public static class Content
    {
        static List<GameObject> prefabs = new List<GameObject>();

        /// <summary>The host's hook: registers a prefab (replacing one of the same name).</summary>
        public static void Register(GameObject prefab)
        {
            prefabs.RemoveAll(x => x.name == prefab.name);
            prefabs.Add(prefab);
        }

        /// <summary>The T components of the registered prefabs that pass the condition.</summary>
        public static List<T> GetPrefabList<T>(Func<T, bool> condition) where T : Component
        {
            List<T> result = new List<T>();
            foreach (GameObject prefab in prefabs)
            {
                T component = prefab.GetComponent<T>();
                if (component != null && condition(component))
                    result.Add(component);
            }
            return result;
        }

        /// <summary>A new copy of the registered prefab of that name.</summary>
        public static T GetItem<T>(string name) where T : Component
        {
            GameObject prefab = prefabs.Find(x => x.name == name);
            return UnityEngine.Object.Instantiate(prefab).GetComponent<T>();
        }
    }
}

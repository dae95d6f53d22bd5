using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>
    /// The scene builders: each makes the objects a scene's scripts bind, as the scene file would,
    /// with their references and inspector values; every other unset reference gets a blank
    /// placeholder.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The furniture catalogue, one row an item, read from Resources/Furniture.csv.</summary>
        public static List<ItemInfo> Catalogue = new List<ItemInfo>();
        static Dictionary<string, string> kinds = new Dictionary<string, string>();

        public static void RegisterAll()
        {
            LoadCatalogue();
            Resources.provider = Prefab;
            Engine.RegisterScene("MainMenu", BuildMainMenu);
            Engine.RegisterScene("GameRoom", BuildGameRoom);
            Engine.RegisterScene("Loading", BuildLoading);
            Engine.RegisterScene("Store", BuildStore);
            Engine.RegisterScene("XPReward", BuildXPReward);
            Engine.RegisterScene("Settings", BuildSettings);
            Engine.RegisterScene("MoreGames", BuildMoreGames);
            Engine.RegisterScene("SpecialDeal", BuildSpecialDeal);
            Engine.RegisterScene("Game", BuildGame);
            Engine.RegisterScene("SpecialDeals", BuildSpecialDeals);
        }

        static void LoadCatalogue()
        {
            Catalogue.Clear();
            string[] lines = Resources.Load<TextAsset>("Furniture").text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            foreach (string line in lines.Skip(1))
            {
                string[] f = line.Split(',');
                Catalogue.Add(new ItemInfo
                {
                    itemName = f[0],
                    displayName = f[1],
                    itemCost = int.Parse(f[2], CultureInfo.InvariantCulture),
                    adsToWatch = int.Parse(f[3], CultureInfo.InvariantCulture),
                    itemType = Enum.Parse<ItemInfo.ItemType>(f[4]),
                });
                kinds[f[0]] = f.Length > 5 ? f[5] : "";
            }
        }

        /// <summary>The components of every loaded scene's objects, active or not.</summary>
        public static IEnumerable<Component> AllComponents()
        {
            foreach (Scene scene in Engine.Scenes)
                foreach (GameObject root in scene.GetRootGameObjects())
                    foreach (Component c in root.GetComponentsInChildren<Component>(true))
                        yield return c;
        }

        /// <summary>A new object with the given components, under a parent.</summary>
        public static GameObject Make(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent, false);
            foreach (Type type in components)
                go.AddComponent(type);
            return go;
        }

        /// <summary>A new object named after its component type, with that component.</summary>
        public static T Add<T>(Transform parent = null, string name = null) where T : Component
        {
            return Make(name ?? typeof(T).Name, parent, typeof(T)).GetComponent<T>();
        }

        /// <summary>
        /// Hides the objects a component's GameObject fields name, as the scene holds them; a field
        /// left unset gets a new object of its name under parent.
        /// </summary>
        static void Hidden(Component owner, Transform parent, params string[] fields)
        {
            foreach (string name in fields)
            {
                FieldInfo field = owner.GetType().GetField(name);
                GameObject go = (GameObject)field.GetValue(owner) ?? Make(name, parent);
                go.SetActive(false);
                field.SetValue(owner, go);
            }
        }

        /// <summary>
        /// Gives every unset reference of the components under root, of an engine type, a blank
        /// placeholder, and every unset string an empty one, as the inspector would. The game's
        /// own scripts are wired by the builders, never made up here.
        /// </summary>
        public static void Placeholders(GameObject root)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true).ToList())
            {
                if (c.GetType().Assembly != typeof(DontDestroy).Assembly)
                    continue;
                foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    Type type = field.FieldType;
                    object value = field.GetValue(c);
                    if (type == typeof(string) && value == null)
                        field.SetValue(c, "");
                    else if (type.IsArray && Fillable(type.GetElementType()))
                    {
                        var array = (Array)value ?? Array.CreateInstance(type.GetElementType(), 1);
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) as UnityEngine.Object == null)
                                array.SetValue(Blank(type.GetElementType(), field.Name + i, c), i);
                        field.SetValue(c, array);
                    }
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value == null)
                        field.SetValue(c, Activator.CreateInstance(type));
                    else if (Fillable(type) && value as UnityEngine.Object == null)
                        field.SetValue(c, Blank(type, field.Name, c));
                }
            }
        }

        static bool Fillable(Type type)
        {
            return type.Assembly != typeof(DontDestroy).Assembly && !type.IsAbstract && typeof(UnityEngine.Object).IsAssignableFrom(type);
        }

        static UnityEngine.Object Blank(Type type, string name, Component owner)
        {
            if (!Fillable(type))
                return null;
            if (type == typeof(GameObject))
                return Make(name, owner.transform);
            if (type == typeof(Transform) || type == typeof(RectTransform))
                return Make(name, owner.transform).transform;
            if (typeof(Component).IsAssignableFrom(type))
                return Make(name, owner.transform, type).GetComponent(type);
            var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// The furniture prefabs, "Prefabs/NAME", made from the catalogue rows: the item, its sprite
        /// and collider, and for a two-part item its other view.
        /// </summary>
        static UnityEngine.Object Prefab(string path, Type type)
        {
            string name = path.Substring(path.IndexOf('/') + 1);
            if (!path.StartsWith("Prefabs") || !kinds.TryGetValue(name, out string kind))
                return null;
            GameObject go = Engine.CreatePrefab(name);
            go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
            go.AddComponent<PolygonCollider2D>();
            Item item = go.AddComponent<Item>();
            item.isWall = kind == "wall";
            item.isFloor = kind == "floor";
            if (kind == "twopart")
            {
                GameObject other = Engine.CreatePrefab(name + " back", go.transform);
                other.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
                other.AddComponent<PolygonCollider2D>();
                other.SetActive(false);
                item.otherPart = other;
            }
            return go;
        }
    }
}

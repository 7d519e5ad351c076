/*
 * Stands in for scene assets: each known scene name maps to script types with optional JSON data,
 * and loading that scene builds one GameObject per script. BuildRoots creates all roots inactive,
 * wires each one's public fields, then activates all but popups. Wiring fills empty list fields
 * with child objects or placeholder sprites, links fields typed as another root's script to that
 * root, creates children for unset scene-type fields, and sets other fields from the data.
 * BuildPersistent registers prefab factories that run the same build for each showing and keeps
 * the PvP controller across scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The engine's part of loading scenes: each script gets its GameObject, a child object for
    /// every UI field it wires, blank placeholder sprites, and the data the scene holds. Scripts
    /// that are popups start hidden. The popups that are made fresh for each showing are prefabs.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// One script to build: its type and, optionally, JSON for its fields keyed by field name.
        /// </summary>
        private class Entry
        {
            public Type type;
            public string data;
        }

        /// <summary>
        /// Keyed by the scene name that SceneManager reports. Data strings use single quotes, which
        /// Json.NET accepts. A type listed twice, such as ShowMemberInfor, gives two separate roots
        /// that a command's [i] chooses between.
        /// </summary>
        private static readonly Dictionary<string, Entry[]> scenes = new Dictionary<string, Entry[]>
        {
            {
                "Home", new[]
                {
                    E(typeof(HomeController)), E(typeof(UIChooseLevel)), E(typeof(BossWorldHomeController)),
                    E(typeof(EventController)), E(typeof(UIRecommendInGame)),
                    E(typeof(Rentmanager), "{'_current_minirent':{'_id':1,'_price1':20,'_price2':150}}")
                }
            },
            {
                "Clan", new[]
                {
                    E(typeof(ClanHomeManager)), E(typeof(PopupClanPointReward)), E(typeof(PopupCreatClan)),
                    E(typeof(PopupEditClan)), E(typeof(PopupChooseAvatar)),
                    E(typeof(ShowMemberInfor)), E(typeof(ShowMemberInfor)),
                    E(typeof(ShowRequestJoinClan)), E(typeof(ShowRequestJoinClan)),
                    E(typeof(PopupShop), "{'items':[{'idpack':1,'price':100},{'idpack':3,'price':300},{'idpack':6,'price':500},{'idpack':17,'price':1000}]}")
                }
            },
            { "Room", new[] { E(typeof(RoomManager)) } },
            { "PvP", new[] { E(typeof(GameManager)) } }
        };

        /// <summary>
        /// The popups' prefabs, each instantiated fresh for a showing.
        /// </summary>
        private static readonly Entry[] prefabs =
        {
            E(typeof(DialogConfirm)), E(typeof(UIWating)), E(typeof(DialogInapp)), E(typeof(UIFriendLeaderboard)),
            E(typeof(UICustomItem)), E(typeof(UIRecommendPlay)), E(typeof(UIRecommnedGun)),
            E(typeof(UIRecommendStartpack), "{'listSkuPack':['startpack1','startpack2','startpack3','startpack4'],'listPercentSale':[50,60,65,70]}"),
            E(typeof(UIRentGun), "{'_full_rentpack':[{'_avatar':'rent_ship4','_name':'Thunder Blade'},{'_avatar':'rent_ship5','_name':'Light Phantom'}]}")
        };

        /// <summary>
        /// List sizes that differ from the default of ten.
        /// </summary>
        private static readonly Dictionary<string, int> listSizes = new Dictionary<string, int>
        {
            { "UIRecommendStartpack.listPack", 4 }, { "UIRecommendStartpack.listTxtSku", 4 },
            { "UIRecommendStartpack.listTxtSkuSale", 4 }, { "UIRecommnedGun.listBorderCard", 4 },
            { "UIRecommnedGun.skinShip1", 3 }, { "UIRecommnedGun.skinShip2", 2 }, { "UIRecommnedGun.skinShip3", 1 },
            { "UIRecommnedGun.skinShip4", 2 }, { "UIRecommnedGun.skinShip5", 2 }, { "UIRecommnedGun.skinShip6", 2 },
            { "UIRecommnedGun.skinShip7", 2 }, { "UIRecommnedGun.skinShip8", 2 }, { "UIRecommnedGun.skinShip9", 1 },
            { "PopupChooseAvatar.btnChooserAvatar", 6 }, { "PopupChooseAvatar.isChoose", 6 },
            { "PopupChooseAvatar.btnChooserAvatarPremium", 6 }, { "PopupChooseAvatar.isChoosePremium", 6 },
            { "PopupCreatClan.listAvatarBasic", 6 }, { "PopupCreatClan.listAvatarPremium", 6 },
            { "RoomManager.txtPlayers", 2 }
        };

        /// <summary>
        /// Images that are also tapped.
        /// </summary>
        private static readonly HashSet<string> tappableImages = new HashSet<string> { "ShowMemberInfor.avatar" };

        /// <summary>
        /// GameObject fields that the scene shows from the start.
        /// </summary>
        private static readonly HashSet<string> shownAtStart = new HashSet<string> { "PopupChooseAvatar.avatarCost", "PopupChooseAvatar.avatarCost2" };

        /// <summary>
        /// Used for fields set from data, so a string there becomes a Sprite of that name.
        /// </summary>
        private static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { Converters = { new SpriteConverter() } });

        private static Entry E(Type type, string data = null)
        {
            return new Entry { type = type, data = data };
        }

        /// <summary>
        /// Registers the popups' prefabs, then builds the object that outlives scene loads: the PvP
        /// match controller.
        /// </summary>
        public static void BuildPersistent()
        {
            foreach (Entry prefab in prefabs)
            {
                // Each registration captures its own entry and builds a fresh root on every
                // instantiation; a popup prefab comes back inactive from BuildRoots.
                Resources.RegisterPrefab(prefab.type.Name, () => BuildRoots(new[] { prefab })[0].gameObject);
            }
            // Built outside any scene's table and marked DontDestroyOnLoad, so it survives every
            // load and Build never rebuilds it.
            Object.DontDestroyOnLoad(BuildRoots(new[] { E(typeof(PVPBaseController)) })[0]);
        }

        /// <summary>
        /// The engine's sceneLoaded handler: builds the scene's objects, if the host knows the scene.
        /// </summary>
        public static void Build(Scene scene, LoadSceneMode mode)
        {
            Entry[] entries;
            // A scene not in the table loads with nothing built.
            if (scenes.TryGetValue(scene.name, out entries))
            {
                BuildRoots(entries);
            }
        }

        private static List<Component> BuildRoots(Entry[] entries)
        {
            List<Component> roots = new List<Component>();
            foreach (Entry entry in entries)
            {
                // All roots exist, inactive, before any wiring, so a field typed as another root's
                // script can be linked to that root in Make.
                GameObject go = new GameObject(entry.type.Name);
                go.SetActive(false);
                roots.Add(go.AddComponent(entry.type));
            }
            for (int i = 0; i < entries.Length; i++)
            {
                // Entries with no data wire from an empty object, so only existing values and made
                // objects apply.
                Wire(roots[i], entries[i].data == null ? new JObject() : JObject.Parse(entries[i].data), roots);
            }
            foreach (Component root in roots)
            {
                // Activation comes last, so scripts are enabled with their fields already filled;
                // popups stay hidden until shown.
                root.gameObject.SetActive(!IsPopup(root.GetType()));
            }
            return roots;
        }

        private static bool IsPopup(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                // Any class derived from PopupClan or from a closed SingletonPopup<> counts, at
                // any depth of the base chain.
                if (t == typeof(PopupClan) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ABIPlugins.SingletonPopup<>)))
                {
                    return true;
                }
            }
            return false;
        }

        private static void Wire(Component component, JObject data, List<Component> roots)
        {
            // Takes only public instance fields, skipping fields declared by engine base types and
            // readonly fields.
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (IsEngineType(field.DeclaringType) || field.IsInitOnly)
                {
                    continue;
                }
                // This key, used by listSizes, tappableImages and shownAtStart, takes the
                // declaring type rather than the runtime type, so an inherited field uses its
                // base's name.
                string key = field.DeclaringType.Name + "." + field.Name;
                // Data is looked up by field name alone.
                JToken token = data[field.Name];
                Type elementType = ElementType(field.FieldType);
                if (elementType != null && IsSceneType(elementType))
                {
                    IList current = (IList)field.GetValue(component);
                    // Only null or empty lists are filled; a list the script already populated is
                    // kept, even if the data names it.
                    if (current == null || current.Count == 0)
                    {
                        int size;
                        // Size comes from the data array's length, else listSizes, else ten:
                        // "RoomManager.txtPlayers" gets two elements and an unlisted list gets
                        // ten. Data arrays here must hold JSON objects, one per element.
                        int count = token != null ? ((JArray)token).Count : listSizes.TryGetValue(key, out size) ? size : 10;
                        IList list = field.FieldType.IsArray ? (IList)Array.CreateInstance(elementType, count) : (IList)Activator.CreateInstance(field.FieldType);
                        for (int i = 0; i < count; i++)
                        {
                            // Elements are named field[i], such as txtPlayers[0], and hang under
                            // the owner.
                            object element = Make(elementType, field.Name + "[" + i + "]", component, token == null ? null : (JObject)token[i], roots, key);
                            if (field.FieldType.IsArray)
                            {
                                list[i] = element;
                            }
                            else
                            {
                                list.Add(element);
                            }
                        }
                        field.SetValue(component, list);
                    }
                }
                else if (token != null)
                {
                    // Any other field named in the data takes its value from the serializer,
                    // sprites included by name.
                    field.SetValue(component, token.ToObject(field.FieldType, serializer));
                }
                else if (IsSceneType(field.FieldType) && field.GetValue(component) == null)
                {
                    // An unset scene-type field gets a made object; fields that already hold a
                    // value are left alone.
                    field.SetValue(component, Make(field.FieldType, field.Name, component, null, roots, key));
                }
            }
        }

        /// <summary>
        /// A placeholder sprite, another root of the scene, or a child object holding the type.
        /// </summary>
        private static object Make(Type type, string name, Component owner, JObject data, List<Component> roots, string key)
        {
            if (type == typeof(Sprite))
            {
                // Sprites are placeholders named after the field, such as "avatar" or
                // "listPack[2]".
                return new Sprite(name);
            }
            if (!IsEngineType(type))
            {
                // A game script with no data of its own reuses the first root of that exact type
                // from the same BuildRoots call.
                foreach (Component root in roots)
                {
                    if (root.GetType() == type && data == null)
                    {
                        return root;
                    }
                }
            }
            GameObject child = new GameObject(name);
            // Made objects are children of the owner, so Show prints them under it and hiding the
            // owner hides them.
            child.transform.SetParent(owner.transform);
            if (type == typeof(GameObject))
            {
                // Panels and marks start hidden until their script shows them.
                child.SetActive(shownAtStart.Contains(key));
                return child;
            }
            Component made = child.AddComponent(type);
            // Listed images get a Button on the same object, so Host's tap finds it through
            // GetComponent.
            if (type == typeof(Image) && tappableImages.Contains(key))
            {
                child.AddComponent<Button>();
            }
            if (!IsEngineType(type))
            {
                // Game scripts made as children are wired in turn with their element data or an
                // empty object; engine components such as Text stay blank.
                Wire(made, data ?? new JObject(), roots);
            }
            return made;
        }

        private static bool IsEngineType(Type type)
        {
            // Also covers UnityEngine.UI; types with no namespace count as game types.
            return (type.Namespace ?? string.Empty).StartsWith("UnityEngine");
        }

        private static bool IsSceneType(Type type)
        {
            return type == typeof(GameObject) || type == typeof(Sprite) || typeof(Component).IsAssignableFrom(type);
        }

        private static Type ElementType(Type type)
        {
            // Handles only arrays and List<T>; other collections count as plain values.
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>
        /// Scene data names a sprite by its art's name.
        /// </summary>
        private class SpriteConverter : JsonConverter<Sprite>
        {
            public override Sprite ReadJson(JsonReader reader, Type objectType, Sprite existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                // The data's string value becomes the sprite's name.
                return new Sprite((string)reader.Value);
            }

            public override void WriteJson(JsonWriter writer, Sprite value, JsonSerializer serializer)
            {
                writer.WriteValue(value.name);
            }
        }
    }
}

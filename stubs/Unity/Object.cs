// Stand-in for the Unity engine (UnityEngine.Object and the scene that holds the objects): a
// plain replacement that lets the game's scripts run outside Unity. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only the blank GameObject placeholders of Resources are instantiated by the game.
            var copy = new GameObject(original.name + "(Clone)");
            return (T)(Object)copy;
        }

        /// <summary>
        /// Destroys at once rather than at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.DestroyObject();
            }
            else if (obj is Component component)
            {
                component.gameObject.RemoveComponent(component);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject != null)
            {
                EngineHost.KeptOnLoad.Add(gameObject);
            }
        }

        /// <summary>
        /// Components of the type on active objects, as Unity finds them.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return EngineHost.AllObjects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.Components).Where(type.IsInstanceOfType).ToArray<Object>();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault();
        }
    }
}

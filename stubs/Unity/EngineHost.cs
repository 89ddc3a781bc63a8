// Stand-in for the Unity engine's player loop: the host (the example program or a test) calls
// Frame to run one frame: Start where due, Update, then coroutines and repeated invokes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> AllObjects = new List<GameObject>();
        internal static readonly HashSet<GameObject> KeptOnLoad = new HashSet<GameObject>();

        public static int FrameCount { get; private set; }

        public static void Frame(float deltaTime)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            var behaviours = AllObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<Behaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.Started && b.isActiveAndEnabled && b is MonoBehaviour))
            {
                behaviour.Started = true;
                if (behaviour.SendMessage("Start") is IEnumerator routine)
                {
                    ((MonoBehaviour)behaviour).StartCoroutine(routine);
                }
            }
            foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled))
            {
                behaviour.SendMessage("Update");
            }
            foreach (var behaviour in behaviours.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy))
            {
                behaviour.StepCoroutinesAndInvokes();
            }
        }

        /// <summary>
        /// What Unity's 2D physics does when two trigger colliders start or stop touching: each
        /// side's behaviours get OnTriggerEnter2D or OnTriggerExit2D with the other collider.
        /// </summary>
        public static void Trigger(Collider2D first, Collider2D second, bool enter)
        {
            var message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            foreach (var (own, other) in new[] { (first, second), (second, first) })
            {
                foreach (var behaviour in own.gameObject.Components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled))
                {
                    behaviour.SendMessage(message, other);
                }
            }
        }

        /// <summary>
        /// As Unity loads a scene: every object goes but those marked DontDestroyOnLoad.
        /// </summary>
        public static void LoadScene()
        {
            foreach (var gameObject in AllObjects.Where(o => o.transform.parent == null && !KeptOnLoad.Contains(o)).ToList())
            {
                Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// A fresh engine for the next run: no objects, no saved preferences, no input, no URL
        /// opened.
        /// </summary>
        public static void Reset()
        {
            KeptOnLoad.Clear();
            LoadScene();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Application.OpenedURLs.Clear();
        }
    }
}

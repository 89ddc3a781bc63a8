// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour, with the messages Unity
// sends them (found by name, whatever their access), coroutines and repeated invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Attach(GameObject owner)
        {
            gameObject = owner;
            // The name is copied once here, while Unity's Component.name always reads the
            // GameObject's current name.
            name = owner.name;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        private bool _awoken;
        private bool _onEnableSent;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                RefreshActivation();
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;

        internal bool Started { get; set; }

        internal void RefreshActivation()
        {
            if (gameObject.activeInHierarchy && !_awoken)
            {
                _awoken = true;
                SendMessage("Awake");
            }
            if (isActiveAndEnabled && !_onEnableSent)
            {
                _onEnableSent = true;
                SendMessage("OnEnable");
            }
            else if (!isActiveAndEnabled && _onEnableSent)
            {
                Deactivate();
            }
        }

        internal virtual void Deactivate()
        {
            if (_onEnableSent)
            {
                _onEnableSent = false;
                SendMessage("OnDisable");
            }
        }

        /// <summary>
        /// Calls this behaviour's method of that name, as Unity calls its messages.
        /// </summary>
        internal object SendMessage(string methodName, params object[] args)
        {
            // Only this behaviour is searched, and a missing method quietly gives null. Unity's
            // SendMessage reaches every component of the object and by default logs an error when
            // none receives it.
            var method = FindMethod(GetType(), methodName, args.Length);
            return method?.Invoke(this, args);
        }

        private static readonly Dictionary<(Type, string, int), MethodInfo> Methods = new Dictionary<(Type, string, int), MethodInfo>();

        private static MethodInfo FindMethod(Type type, string methodName, int parameterCount)
        {
            var key = (type, methodName, parameterCount);
            if (!Methods.TryGetValue(key, out var found))
            {
                for (; type != null && found == null; type = type.BaseType)
                {
                    found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == parameterCount);
                }
                Methods[key] = found;
            }
            return found;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private readonly List<RepeatedInvoke> _invokes = new List<RepeatedInvoke>();

        /// <summary>
        /// Runs the routine up to its first yield at once, then a step each frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                // Unity reports this as an error, while here it goes through Debug.Log.
                Debug.Log($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(routine);
            _coroutines.Add(coroutine);
            coroutine.Step(false);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            _coroutines.Remove(coroutine);
        }

        public void StopAllCoroutines()
        {
            _coroutines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            _invokes.Add(new RepeatedInvoke { MethodName = methodName, Wait = time, RepeatRate = repeatRate });
        }

        /// <summary>
        /// Deactivating the object ends its coroutines and invokes, as in Unity.
        /// </summary>
        internal override void Deactivate()
        {
            base.Deactivate();
            if (!gameObject.activeInHierarchy)
            {
                StopAllCoroutines();
                _invokes.Clear();
            }
        }

        internal void StepCoroutinesAndInvokes()
        {
            foreach (var coroutine in _coroutines.ToList())
            {
                if (_coroutines.Contains(coroutine) && coroutine.StartedFrame != EngineHost.FrameCount && !coroutine.Step(true))
                {
                    _coroutines.Remove(coroutine);
                }
            }
            foreach (var invoke in _invokes.ToList())
            {
                invoke.Wait -= Time.deltaTime;
                if (invoke.Wait <= 0 && _invokes.Contains(invoke))
                {
                    invoke.Wait += invoke.RepeatRate;
                    SendMessage(invoke.MethodName);
                }
            }
        }

        private class RepeatedInvoke
        {
            public string MethodName;
            public float Wait;
            public float RepeatRate;
        }
    }
}

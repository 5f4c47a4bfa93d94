// Stand-in for the Unity engine (UnityEngine): the player loop. Engine is the host's side (not in
// Unity): it advances the engine clock a fixed step per frame and calls the scripts' messages
// (found by name, as Unity does) in Unity's order. Also Time, MonoBehaviour with coroutines and
// Invoke, and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double _time, _unscaled, _delta, _unscaledDelta;
        static float _timeScale = 1f;
        public static float time => (float)_time;
        public static float deltaTime => (float)_delta;
        public static float unscaledTime => (float)_unscaled;
        public static float unscaledDeltaTime => (float)_unscaledDelta;
        /// <summary>
        /// Reads the same fixed-step unscaled engine clock as unscaledTime, unlike Unity, where
        /// realtimeSinceStartup is wall-clock time that keeps running between frames.
        /// </summary>
        public static float realtimeSinceStartup => (float)_unscaled;
        public static int frameCount { get; internal set; }
        public static float timeScale
        {
            get => _timeScale;
            set { if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative"); _timeScale = value; }
        }
        internal static void Reset() { _time = _unscaled = _delta = _unscaledDelta = 0; _timeScale = 1f; frameCount = 0; }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSecondsRealtime(float time) { _seconds = time; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { Frame, Scaled, Real, EndOfFrame, Routine }
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal string _method;
        internal bool _done;
        readonly List<IEnumerator> _stack = new List<IEnumerator>();
        Wait _wait;
        int _frame;
        double _until;
        Coroutine _other;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _root = routine; _stack.Add(routine); }

        internal bool Ready(bool endOfFrame)
        {
            if (_done) return false;
            if (endOfFrame) return _wait == Wait.EndOfFrame && Time.frameCount >= _frame;
            switch (_wait)
            {
                case Wait.Frame: return Time.frameCount > _frame;
                case Wait.Scaled: return Time.frameCount > _frame && Time._time >= _until;
                case Wait.Real: return Time.frameCount > _frame && Time._unscaled >= _until;
                case Wait.Routine: return _other == null || _other._done;
                default: return false;
            }
        }

        // Runs the routine (and the routines it yields) up to the next yield that waits.
        internal void Advance()
        {
            while (!_done)
            {
                IEnumerator top = _stack[_stack.Count - 1];
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { _done = true; Engine.Report(e); return; }
                if (_done) return;
                if (!moved)
                {
                    _stack.RemoveAt(_stack.Count - 1);
                    if (_stack.Count == 0) _done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { _stack.Add(nested); continue; }
                _frame = Time.frameCount;
                _other = null;
                switch (y)
                {
                    case WaitForSeconds w: _wait = Wait.Scaled; _until = Time._time + w._seconds; break;
                    case WaitForSecondsRealtime r: _wait = Wait.Real; _until = Time._unscaled + r._seconds; break;
                    case WaitForEndOfFrame _: _wait = Wait.EndOfFrame; if (Engine._inEndOfFrame) _frame++; break;
                    case Coroutine c: _wait = Wait.Routine; _other = c; break;
                    default: _wait = Wait.Frame; break;
                }
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _enableCalled, _bound;
        internal Action _update, _lateUpdate, _onGUI;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
            if (!_go.activeInHierarchy || _destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine._coroutines.Add(co);
            co.Advance();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
            if (co != null) co._method = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine._done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine._coroutines) if (c._owner == this && c._root == routine) c._done = true;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine._coroutines) if (c._owner == this && c._method == methodName) c._done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine._coroutines) if (c._owner == this) c._done = true;
        }

        /// <summary>
        /// When it falls due, a method name that isn't found on the script is skipped without any
        /// log, where Unity logs that the method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine._invokes.Add(new Engine.Invocation(this, methodName, time, -1f));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine._invokes.Add(new Engine.Invocation(this, methodName, time, repeatRate));
        public void CancelInvoke() => Engine._invokes.RemoveAll(i => i.Owner == this);
        public void CancelInvoke(string methodName) => Engine._invokes.RemoveAll(i => i.Owner == this && i.Method == methodName);

        internal bool Live => !_destroyed && _awoken && _enabled && _go.activeInHierarchy;
    }

    public static class Engine
    {
        public static float Step = 1f / 30f;
        public static Action<string> SceneLoader;
        // Exceptions thrown by scripts inside the loop (Unity logs them and goes on; so does this).
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Camera> _cameras = new List<Camera>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> _invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double time)> _destroyQueue = new List<(Object, double)>();
        internal static bool _inEndOfFrame;
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal sealed class Invocation
        {
            public readonly MonoBehaviour Owner;
            public readonly string Method;
            public double Due;
            public readonly float Rate;
            public readonly int Frame;
            public Invocation(MonoBehaviour owner, string method, float delay, float rate)
            {
                Owner = owner; Method = method; Due = Time._time + delay; Rate = rate; Frame = Time.frameCount;
            }
        }

        public static void Reset()
        {
            foreach (GameObject g in _objects.ToArray())
            {
                foreach (Component c in g._components) c._destroyed = true;
                g._destroyed = true;
            }
            _objects.Clear(); _behaviours.Clear(); _cameras.Clear(); _coroutines.Clear(); _invokes.Clear();
            _destroyQueue.Clear(); Errors.Clear();
            _inEndOfFrame = false;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Screen.Reset();
            Resources.Reset();
            AudioListener.volume = 1f;
            SceneManager.RequestedScene = null;
            SceneManager._pending = null;
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void Run(float seconds)
        {
            double end = Time._unscaled + seconds - 1e-6;
            while (Time._unscaled < end) Frame();
        }
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            double end = Time._unscaled + maxSeconds - 1e-6;
            while (!done())
            {
                if (Time._unscaled >= end) return false;
                Frame();
            }
            return true;
        }

        public static void Frame()
        {
            Time._unscaledDelta = Step;
            // Each frame's deltaTime is exactly Step times timeScale, for example 1/30 × 0.5 ≈
            // 0.0167 s, unlike Unity, where it follows the measured frame time.
            Time._delta = Step * Time.timeScale;
            Time._unscaled += Time._unscaledDelta;
            Time._time += Time._delta;
            Time.frameCount++;

            // No FixedUpdate message or physics step runs anywhere in this frame, unlike Unity,
            // which calls FixedUpdate at its fixed timestep before Update.
            MonoBehaviour[] all = _behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (b.Live && !b._started) { b._started = true; Call(b, "Start"); }
            RunInvokes();
            foreach (MonoBehaviour b in all) if (b._started && b.Live) { Bind(b); Safe(b._update); }
            RunCoroutines(false);
            foreach (MonoBehaviour b in all) if (b._started && b.Live) { Bind(b); Safe(b._lateUpdate); }
            // OnGUI is called once per frame here, unlike Unity, which calls it for each GUI
            // event, at least a Layout pass and a Repaint pass in every frame.
            foreach (MonoBehaviour b in all) if (b._started && b.Live) { Bind(b); Safe(b._onGUI); }

            _inEndOfFrame = true;
            RunCoroutines(true);
            _inEndOfFrame = false;
            ApplyDestroys();
            _behaviours.RemoveAll(b => b._destroyed);
            _cameras.RemoveAll(c => c._destroyed);
            if (SceneManager._pending != null) LoadScene();
            Input.EndFrame();
        }

        public static void SetFocus(bool focus) => Broadcast("OnApplicationFocus", focus);
        public static void SetPause(bool pause) => Broadcast("OnApplicationPause", pause);
        static void Broadcast(string message, bool value)
        {
            foreach (MonoBehaviour b in _behaviours.ToArray()) if (b.Live) Call(b, message, value);
        }

        static void LoadScene()
        {
            string scene = SceneManager._pending;
            SceneManager._pending = null;
            foreach (GameObject g in _objects.ToArray())
                if (!g._destroyed && g._transform._parent == null && !g._dontDestroy) DestroyNow(g);
            _behaviours.RemoveAll(b => b._destroyed);
            _cameras.RemoveAll(c => c._destroyed);
            SceneLoader?.Invoke(scene);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in _invokes.ToArray())
            {
                if (!_invokes.Contains(i)) continue;
                if (i.Owner._destroyed) { _invokes.Remove(i); continue; }
                if (Time.frameCount <= i.Frame || Time._time < i.Due) continue;
                if (i.Rate > 0f) i.Due += i.Rate; else _invokes.Remove(i);
                Call(i.Owner, i.Method);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToArray())
                if (c.Ready(endOfFrame)) c.Advance();
            _coroutines.RemoveAll(c => c._done);
        }

        static void ApplyDestroys()
        {
            if (_destroyQueue.Count == 0) return;
            var due = _destroyQueue.FindAll(d => d.time <= Time._time);
            _destroyQueue.RemoveAll(d => d.time <= Time._time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object o)
        {
            if (o._destroyed) return;
            if (o is GameObject g)
            {
                if (!g._isAsset && g.activeInHierarchy) ActiveChanged(g, false);
                Kill(g);
                g._transform._parent?._children.Remove(g._transform);
                g._transform._parent = null;
            }
            else if (o is Transform) Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b._enableCalled) { b._enableCalled = false; Call(b, "OnDisable"); }
                KillComponent(c);
                c._go._components.Remove(c);
            }
            else o._destroyed = true;
        }

        static void Kill(GameObject g)
        {
            foreach (Component c in g._components.ToArray()) KillComponent(c);
            g._destroyed = true;
            _objects.Remove(g);
            foreach (Transform ch in g._transform._children.ToArray()) Kill(ch._go);
        }

        static void KillComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                StopAll(b);
                _invokes.RemoveAll(i => i.Owner == b);
                if (b._awoken) Call(b, "OnDestroy");
            }
            c.OnDeactivated();
            c._destroyed = true;
        }

        static void StopAll(MonoBehaviour b)
        {
            foreach (Coroutine co in _coroutines) if (co._owner == b) co._done = true;
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) _behaviours.Add(b);
            else if (c is Camera cam) _cameras.Add(cam);
        }

        // The active-in-hierarchy state of g changed: Awake/OnEnable or OnDisable down its subtree.
        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (g._isAsset) return;
            if (active && !g.activeInHierarchy) return;
            foreach (Component c in g._components.ToArray())
            {
                if (active) { if (!g.activeInHierarchy) return; Enable(c); }
                else Disable(c);
            }
            foreach (Transform ch in g._transform._children.ToArray())
                if (ch._go._activeSelf) ActiveChanged(ch._go, active);
        }

        internal static void Enable(Component c)
        {
            if (c._destroyed) return;
            if (c is MonoBehaviour b)
            {
                if (!b._awoken) { b._awoken = true; Call(b, "Awake"); }
                if (b._enabled && !b._enableCalled && !b._destroyed && b._go.activeInHierarchy) { b._enableCalled = true; Call(b, "OnEnable"); }
            }
            else if (!(c is Behaviour cb) || cb._enabled) c.OnActivated();
        }

        static void Disable(Component c)
        {
            if (c is MonoBehaviour b)
            {
                StopAll(b);
                if (b._enableCalled) { b._enableCalled = false; Call(b, "OnDisable"); }
            }
            else c.OnDeactivated();
        }

        internal static void EnabledChanged(Behaviour c)
        {
            if (c._destroyed || c._go._isAsset || !c._go.activeInHierarchy) return;
            if (c is MonoBehaviour b)
            {
                if (!b._awoken) return;
                if (b._enabled && !b._enableCalled) { b._enableCalled = true; Call(b, "OnEnable"); }
                else if (!b._enabled && b._enableCalled) { b._enableCalled = false; Call(b, "OnDisable"); }
            }
            else if (c._enabled) c.OnActivated();
            else c.OnDeactivated();
        }

        // Messages are found by name on the script's own classes, private ones too.
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (_methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args && !mi.ContainsGenericParameters) { m = mi; break; }
            return _methods[(type, name, args)] = m;
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                if (m.Invoke(b, args.Length == 0 ? null : args) is IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
        }

        static void Bind(MonoBehaviour b)
        {
            if (b._bound) return;
            b._bound = true;
            b._update = Delegate(b, "Update");
            b._lateUpdate = Delegate(b, "LateUpdate");
            b._onGUI = Delegate(b, "OnGUI");
        }

        static Action Delegate(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)m.CreateDelegate(typeof(Action), b);
            return () => Call(b, name);
        }

        static void Safe(Action a)
        {
            if (a == null) return;
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
    }
}

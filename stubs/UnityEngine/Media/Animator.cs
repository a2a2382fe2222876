// Plain stand-in for part of Unity's engine (Animator), written for this project.
// The animator controller asset is missing: a scene builder gives each Animator its states with the
// host-only AddState/AddBehaviour members below; nothing is animated, only the state machine runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>Runs a simple state machine in place of the controller asset.</summary>
    public class Animator : Behaviour
    {
        #region Static registry

        private static readonly List<Animator> live = new List<Animator>();

        static Animator()
        {
            Host.FrameUpdate += AdvanceAll;
            Host.Resetting += live.Clear;
        }

        private static void AdvanceAll()
        {
            Animator[] all = live.ToArray();
            foreach (Animator a in all)
            {
                if (!a || !a.isActiveAndEnabled)
                {
                    continue;
                }
                // Any update mode other than UnscaledTime, including the physics one, advances
                // here once per frame by the scaled Time.deltaTime, unlike Unity, which steps an
                // Animator in the physics update mode with the fixed time step during the physics
                // update.
                float dt = a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
                a.Advance(dt * a.speed);
            }
            live.RemoveAll(a => !a);
        }

        #endregion

        #region Definitions

        private sealed class Condition
        {
            public int Hash;
            public char Op; // ' ' set/true, '!' false, '=' equal, '>' greater, '<' less
            public float Value;
        }

        private sealed class StateDef
        {
            public string FullPath;
            public int FullHash;
            public int ShortHash;
            public int LayerIndex;
            public float Length;
            public bool Loop;
            public Condition[] Conditions;
            public string Next;
            public string[] Machines; // ancestor machine paths, the layer root first
        }

        private sealed class Layer
        {
            public string Name;
            public readonly List<StateDef> States = new List<StateDef>();
            public StateDef Current;
            public float Time;
            public StateDef Pending;
            public float PendingTime;
        }

        private sealed class Parameter
        {
            public string Name;
            public AnimatorControllerParameterType Type;
            public float Value;
        }

        private List<Layer> layers = new List<Layer>();
        private Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        private Dictionary<int, Parameter> parameters = new Dictionary<int, Parameter>();
        private HashSet<int> changed = new HashSet<int>();
        private int generation;
        private float m_Speed = 1f;

        #endregion

        #region Unity API

        public float speed
        {
            get => m_Speed;
            set => m_Speed = value;
        }

        /// <summary>What to do when not visible (kept, has no effect here).</summary>
        public AnimatorCullingMode cullingMode { get; set; }

        public AnimatorUpdateMode updateMode { get; set; }

        public static int StringToHash(string name)
        {
            if (name == null)
            {
                return 0;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return unchecked((int)~crc);
        }

        public void SetTrigger(string name) { SetParameter(name, StringToHash(name), AnimatorControllerParameterType.Trigger, 1f); }
        public void SetTrigger(int id) => SetParameter(null, id, AnimatorControllerParameterType.Trigger, 1f);
        public void SetBool(string name, bool value) { SetParameter(name, StringToHash(name), AnimatorControllerParameterType.Bool, value ? 1f : 0f); }
        public void SetBool(int id, bool value) => SetParameter(null, id, AnimatorControllerParameterType.Bool, value ? 1f : 0f);
        /// <summary>A bool parameter (false if never set).</summary>
        public bool GetBool(string name) => GetValue(StringToHash(name)) != 0f;
        public void SetInteger(string name, int value) { SetParameter(name, StringToHash(name), AnimatorControllerParameterType.Int, value); }
        public void SetInteger(int id, int value) => SetParameter(null, id, AnimatorControllerParameterType.Int, value);

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            PlayState(stateName != null ? FindState(stateName, layer) : null, normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            PlayState(FindState(stateNameHash, layer), normalizedTime);
        }

        private void PlayState(StateDef s, float normalizedTime)
        {
            // A name or hash with no matching state silently does nothing in this stub, whereas
            // Unity logs a warning that the state could not be found and then also leaves the
            // Animator as it was.
            if (s == null)
            {
                return;
            }
            Layer l = layers[s.LayerIndex];
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (l.Pending == null && l.Current == s)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            l.Pending = s;
            l.PendingTime = normalizedTime;
        }

        /// <summary>Cross-fades to a state; this stand-in switches at once on the next update, like Play.</summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
        {
            Play(stateHashName, layer, normalizedTimeOffset);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // An out-of-range layer index gives a default AnimatorStateInfo here without any
            // message, whereas Unity logs an invalid layer index error.
            if (layerIndex < 0 || layerIndex >= layers.Count)
            {
                return new AnimatorStateInfo();
            }
            Layer l = layers[layerIndex];
            StateDef s = l.Current ?? (l.States.Count > 0 ? l.States[0] : null);
            if (s == null)
            {
                return new AnimatorStateInfo();
            }
            return Info(s, l.Current == s ? l.Time : 0f);
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            List<T> list = new List<T>();
            foreach (List<StateMachineBehaviour> group in behaviours.Values)
            {
                foreach (StateMachineBehaviour b in group)
                {
                    T t = b as T;
                    if (t != null && !list.Contains(t))
                    {
                        list.Add(t);
                    }
                }
            }
            return list.ToArray();
        }

        #endregion

        #region Host-only setup

        /// <summary>Host-only (scene builders; the game never calls it): adds a state in place of the missing controller.</summary>
        public void AddState(string fullPath, float length = 1f, bool loop = false, string enterParameter = null, string next = null)
        {
            if (fullPath.IndexOf('.') < 0)
            {
                fullPath = "Base Layer." + fullPath;
            }
            string[] parts = fullPath.Split('.');
            Layer layer = null;
            int index = 0;
            for (int i = 0; i < layers.Count; i++)
            {
                if (layers[i].Name == parts[0])
                {
                    layer = layers[i];
                    index = i;
                }
            }
            if (layer == null)
            {
                layer = new Layer();
                layer.Name = parts[0];
                layers.Add(layer);
                index = layers.Count - 1;
            }
            StateDef s = new StateDef();
            s.FullPath = fullPath;
            s.FullHash = StringToHash(fullPath);
            s.ShortHash = StringToHash(parts[parts.Length - 1]);
            s.LayerIndex = index;
            s.Length = length;
            s.Loop = loop;
            s.Next = next;
            s.Conditions = ParseConditions(enterParameter);
            s.Machines = new string[parts.Length - 1];
            string machine = parts[0];
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (i > 0)
                {
                    machine += "." + parts[i];
                }
                s.Machines[i] = machine;
            }
            layer.States.Add(s);
        }

        /// <summary>Host-only: attaches a behaviour to the state (or state machine) with that full path.</summary>
        public void AddBehaviour(string statePath, StateMachineBehaviour behaviour)
        {
            if (statePath.IndexOf('.') < 0 && !IsLayerName(statePath))
            {
                statePath = "Base Layer." + statePath;
            }
            List<StateMachineBehaviour> list;
            if (!behaviours.TryGetValue(statePath, out list))
            {
                list = new List<StateMachineBehaviour>();
                behaviours[statePath] = list;
            }
            list.Add(behaviour);
        }

        /// <summary>Host-only: the full path of the state a layer is in (its default state before the first update), or null.</summary>
        public string GetCurrentStatePath(int layerIndex = 0)
        {
            if (layerIndex < 0 || layerIndex >= layers.Count)
            {
                return null;
            }
            Layer l = layers[layerIndex];
            StateDef s = l.Current ?? (l.States.Count > 0 ? l.States[0] : null);
            return s != null ? s.FullPath : null;
        }

        #endregion

        #region Engine hooks

        private void OnEnable()
        {
            // Unity rebinds an Animator when it is enabled: back to the default state, parameters cleared.
            generation++;
            foreach (Layer l in layers)
            {
                l.Current = null;
                l.Time = 0f;
                l.Pending = null;
            }
            parameters.Clear();
            changed.Clear();
            if (!live.Contains(this))
            {
                live.Add(this);
            }
        }

        private void OnDisable()
        {
            generation++;
            live.Remove(this);
        }

        private void OnDestroy() => live.Remove(this);

        protected internal override void OnCloned(Component source, Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            Animator src = (Animator)source;
            layers = new List<Layer>();
            foreach (Layer l in src.layers)
            {
                Layer copy = new Layer();
                copy.Name = l.Name;
                copy.States.AddRange(l.States);
                layers.Add(copy);
            }
            behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
            Dictionary<StateMachineBehaviour, StateMachineBehaviour> copies = new Dictionary<StateMachineBehaviour, StateMachineBehaviour>();
            foreach (KeyValuePair<string, List<StateMachineBehaviour>> pair in src.behaviours)
            {
                List<StateMachineBehaviour> list = new List<StateMachineBehaviour>();
                foreach (StateMachineBehaviour b in pair.Value)
                {
                    StateMachineBehaviour c;
                    if (!copies.TryGetValue(b, out c))
                    {
                        c = CloneBehaviour(b, map);
                        copies[b] = c;
                    }
                    list.Add(c);
                }
                behaviours[pair.Key] = list;
            }
            parameters = new Dictionary<int, Parameter>();
            changed = new HashSet<int>();
            m_Speed = 1f;
            generation = 0;
        }

        private static StateMachineBehaviour CloneBehaviour(StateMachineBehaviour b, Func<Object, Object> map)
        {
            if (b == null)
            {
                return null;
            }
            StateMachineBehaviour c = (StateMachineBehaviour)ScriptableObject.CreateInstance(b.GetType());
            c.name = b.name;
            for (Type t = b.GetType(); t != null && t != typeof(StateMachineBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        // Callbacks are not serialized by Unity: the clone's are empty.
                        continue;
                    }
                    object value = f.GetValue(b);
                    Object o = value as Object;
                    if (o != null && map != null)
                    {
                        value = map(o);
                    }
                    f.SetValue(c, value);
                }
            }
            return c;
        }

        #endregion

        #region State machine

        private void SetParameter(string name, int hash, AnimatorControllerParameterType type, float value)
        {
            Parameter p;
            if (!parameters.TryGetValue(hash, out p))
            {
                p = new Parameter();
                p.Name = name;
                p.Type = type;
                parameters[hash] = p;
            }
            if (p.Value != value || type == AnimatorControllerParameterType.Trigger)
            {
                changed.Add(hash);
            }
            p.Type = type;
            p.Value = value;
        }

        private float GetValue(int hash)
        {
            Parameter p;
            return parameters.TryGetValue(hash, out p) ? p.Value : 0f;
        }

        private bool IsTrigger(int hash)
        {
            Parameter p;
            return parameters.TryGetValue(hash, out p) && p.Type == AnimatorControllerParameterType.Trigger;
        }

        private bool IsLayerName(string name)
        {
            if (name == "Base Layer")
            {
                return true;
            }
            foreach (Layer l in layers)
            {
                if (l.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        private static Condition[] ParseConditions(string text)
        {
            List<Condition> list = new List<Condition>();
            if (!string.IsNullOrEmpty(text))
            {
                foreach (string raw in text.Split('&'))
                {
                    string part = raw.Trim();
                    if (part.Length == 0)
                    {
                        continue;
                    }
                    Condition c = new Condition();
                    c.Op = ' ';
                    int at = part.IndexOfAny(new[] { '=', '>', '<' });
                    if (part[0] == '!')
                    {
                        c.Op = '!';
                        part = part.Substring(1).Trim();
                    }
                    else if (at > 0)
                    {
                        c.Op = part[at];
                        string v = part.Substring(at + 1).Trim();
                        part = part.Substring(0, at).Trim();
                        if (v == "true" || v == "false")
                        {
                            c.Op = v == "true" ? ' ' : '!';
                        }
                        else
                        {
                            c.Value = float.Parse(v, CultureInfo.InvariantCulture);
                        }
                    }
                    c.Hash = StringToHash(part);
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        private bool Holds(Condition c)
        {
            float v = GetValue(c.Hash);
            switch (c.Op)
            {
                case '!': return v == 0f;
                case '=': return v == c.Value;
                case '>': return v > c.Value;
                case '<': return v < c.Value;
                default: return v != 0f;
            }
        }

        private StateDef FindState(int hash, int layer)
        {
            for (int i = 0; i < layers.Count; i++)
            {
                if (layer >= 0 && layer != i)
                {
                    continue;
                }
                foreach (StateDef s in layers[i].States)
                {
                    if (s.FullHash == hash)
                    {
                        return s;
                    }
                }
                foreach (StateDef s in layers[i].States)
                {
                    if (s.ShortHash == hash)
                    {
                        return s;
                    }
                }
            }
            return null;
        }

        private StateDef FindState(string name, int layer)
        {
            StateDef s = FindState(StringToHash(name), layer);
            for (int i = 0; s == null && i < layers.Count; i++)
            {
                if (layer < 0 || layer == i)
                {
                    s = FindState(StringToHash(layers[i].Name + "." + name), i);
                }
            }
            return s;
        }

        private AnimatorStateInfo Info(StateDef s, float time)
        {
            float normalized = s.Length > 0f ? time / s.Length : 1f;
            return new AnimatorStateInfo(s.FullHash, s.ShortHash, 0, normalized, s.Length, m_Speed, s.Loop);
        }

        /// <summary>
        /// Unity picks the next state only through transitions leaving the current state or Any
        /// State, which may also wait on exit time; here any state of the layer whose own
        /// conditions all hold can be chosen, the first in the order added winning, and a state
        /// without conditions is reached only through Play, a Next name or by being the layer's
        /// default.
        /// </summary>
        private StateDef Candidate(Layer l)
        {
            StateDef current = l.Current;
            bool atDefault = current == l.States[0];
            foreach (StateDef s in l.States)
            {
                if (s.Conditions.Length == 0)
                {
                    continue;
                }
                bool all = true;
                bool trigger = false;
                bool fresh = false;
                foreach (Condition c in s.Conditions)
                {
                    if (!Holds(c))
                    {
                        all = false;
                        break;
                    }
                    if (IsTrigger(c.Hash))
                    {
                        trigger = true;
                    }
                    else if (changed.Contains(c.Hash))
                    {
                        fresh = true;
                    }
                }
                if (!all)
                {
                    continue;
                }
                if (s == current ? trigger : (trigger || atDefault || fresh))
                {
                    return s;
                }
            }
            return null;
        }

        private bool StillHolds(StateDef s)
        {
            foreach (Condition c in s.Conditions)
            {
                if (!IsTrigger(c.Hash) && !Holds(c))
                {
                    return false;
                }
            }
            return true;
        }

        private List<StateMachineBehaviour> BehavioursOf(StateDef s)
        {
            List<StateMachineBehaviour> list = new List<StateMachineBehaviour>();
            List<StateMachineBehaviour> group;
            foreach (string m in s.Machines)
            {
                if (behaviours.TryGetValue(m, out group))
                {
                    list.AddRange(group);
                }
            }
            if (behaviours.TryGetValue(s.FullPath, out group))
            {
                list.AddRange(group);
            }
            return list;
        }

        private void Call(Action<StateMachineBehaviour> call, List<StateMachineBehaviour> list)
        {
            foreach (StateMachineBehaviour b in list)
            {
                if (b == null)
                {
                    continue;
                }
                try
                {
                    call(b);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>Leaves the layer's state (if any) and enters s at the given normalized time.</summary>
        private void Switch(Layer l, int layerIndex, StateDef s, float normalizedTime)
        {
            int gen = generation;
            StateDef old = l.Current;
            if (old != null)
            {
                AnimatorStateInfo oldInfo = Info(old, l.Time);
                Call(b => b.OnStateExit(this, oldInfo, layerIndex), BehavioursOf(old));
                if (gen != generation)
                {
                    return;
                }
                for (int i = old.Machines.Length - 1; i >= 1; i--)
                {
                    string m = old.Machines[i];
                    if (Array.IndexOf(s.Machines, m) < 0)
                    {
                        List<StateMachineBehaviour> group;
                        if (behaviours.TryGetValue(m, out group))
                        {
                            int hash = StringToHash(m);
                            Call(b => b.OnStateMachineExit(this, hash), new List<StateMachineBehaviour>(group));
                            if (gen != generation)
                            {
                                return;
                            }
                        }
                    }
                }
            }
            l.Current = s;
            l.Time = normalizedTime * s.Length;
            for (int i = 1; i < s.Machines.Length; i++)
            {
                string m = s.Machines[i];
                if (old == null || Array.IndexOf(old.Machines, m) < 0)
                {
                    List<StateMachineBehaviour> group;
                    if (behaviours.TryGetValue(m, out group))
                    {
                        int hash = StringToHash(m);
                        Call(b => b.OnStateMachineEnter(this, hash), new List<StateMachineBehaviour>(group));
                        if (gen != generation || l.Current != s)
                        {
                            return;
                        }
                    }
                }
            }
            AnimatorStateInfo info = Info(s, l.Time);
            Call(b => b.OnStateEnter(this, info, layerIndex), BehavioursOf(s));
        }

        private void ConsumeTriggers(StateDef s)
        {
            foreach (Condition c in s.Conditions)
            {
                Parameter p;
                if (parameters.TryGetValue(c.Hash, out p) && p.Type == AnimatorControllerParameterType.Trigger)
                {
                    p.Value = 0f;
                }
            }
        }

        /// <summary>One update: pending Play, parameter-driven states, time, finished states, OnStateUpdate.</summary>
        private void Advance(float dt)
        {
            int gen = generation;
            for (int i = 0; i < layers.Count; i++)
            {
                Layer l = layers[i];
                if (l.States.Count == 0)
                {
                    continue;
                }
                StateDef def = l.States[0];
                if (l.Current == null)
                {
                    Switch(l, i, def, 0f);
                    if (gen != generation)
                    {
                        return;
                    }
                }
                StateDef target = null;
                float targetTime = 0f;
                if (l.Pending != null)
                {
                    target = l.Pending;
                    targetTime = l.PendingTime;
                    l.Pending = null;
                }
                else
                {
                    target = Candidate(l);
                    if (target != null)
                    {
                        ConsumeTriggers(target);
                    }
                    else if (l.Current != def && l.Current.Conditions.Length > 0 && !StillHolds(l.Current))
                    {
                        target = def;
                    }
                }
                if (target != null)
                {
                    Switch(l, i, target, targetTime);
                }
                else
                {
                    l.Time += dt;
                    StateDef s = l.Current;
                    // A non-looping state that reaches its length moves to its Next state or,
                    // failing that, back to the layer's default, unlike Unity, where a state with
                    // no outgoing transition stays put while its normalized time passes 1.
                    if (!s.Loop && (s.Length <= 0f || l.Time >= s.Length))
                    {
                        StateDef after = s.Next != null ? FindState(s.Next, i) : null;
                        if (after == null && s != def)
                        {
                            after = def;
                        }
                        if (after != null)
                        {
                            Switch(l, i, after, 0f);
                        }
                    }
                }
                if (gen != generation)
                {
                    return;
                }
                if (l.Current != null)
                {
                    StateDef cur = l.Current;
                    AnimatorStateInfo info = Info(cur, l.Time);
                    Call(b => b.OnStateUpdate(this, info, i), BehavioursOf(cur));
                    if (gen != generation)
                    {
                        return;
                    }
                }
            }
            changed.Clear();
        }

        #endregion
    }
}

// Stand-in for Unity's Animator: it keeps its parameters and controller and plays no animation.
// What the game's animation assets would do is attached by the scene builder: animation events
// (a method called on the object some time after a parameter is set) and states with their state
// machine behaviours (entered when a parameter is set, or at start for the entry state).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public float length;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        class AnimationEvent { public string parameter; public object value; public float delay; public string method; }
        class State { public string parameter; public float length; public StateMachineBehaviour[] behaviours; }

        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        List<AnimationEvent> events = new List<AnimationEvent>();
        List<State> states = new List<State>();
        State current;
        float stateTime;
        bool entered;

        // Calls method on this object delay seconds after parameter is set (to value, when given;
        // parameter null: after the entry state begins).
        public void AddEvent(string parameter, float delay, string method, object value = null)
        {
            events.Add(new AnimationEvent { parameter = parameter, delay = delay, method = method, value = value });
        }
        // A state entered when parameter is set (null: the entry state), lasting length seconds.
        public void AddState(string parameter, float length, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State { parameter = parameter, length = length, behaviours = behaviours });
        }

        internal override void ResetCopy()
        {
            events = events.ToList();
            states = states.Select(s => new State { parameter = s.parameter, length = s.length,
                behaviours = s.behaviours.Select(b => (StateMachineBehaviour)b.GetType().GetMethod("MemberwiseClone",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(b, null)).ToArray() }).ToList();
            current = null; entered = false;
        }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetBool(string name, bool value) { parameters[name] = value; Fire(name, value); }
        public void SetInteger(string name, int value) { parameters[name] = value; Fire(name, value); }
        public void SetTrigger(string name) { parameters[name] = true; Fire(name, true); }

        void Fire(string name, object value)
        {
            foreach (var e in events.Where(e => e.parameter == name && (e.value == null ? !Equals(value, false) : Equals(e.value, value))).ToList())
            {
                var ev = e;
                Engine.AddTimer(this, ev.delay, false, () =>
                {
                    if (gameObject.activeInHierarchy) gameObject.SendMessage(ev.method);
                });
            }
            var next = states.FirstOrDefault(s => s.parameter == name && !Equals(value, false));
            if (next != null) Enter(next);
        }

        static void Guard(Action callback)
        {
            try { callback(); }
            catch (Exception e) { Engine.Report(e); }
        }

        AnimatorStateInfo Info()
        {
            return new AnimatorStateInfo { length = current.length, normalizedTime = current.length > 0 ? stateTime / current.length : 1f };
        }

        void Enter(State next)
        {
            if (current != null) foreach (var b in current.behaviours) Guard(() => b.OnStateExit(this, Info(), 0));
            current = next;
            stateTime = 0;
            foreach (var b in current.behaviours) Guard(() => b.OnStateEnter(this, Info(), 0));
        }

        internal override void EngineUpdate()
        {
            if (!entered)
            {
                entered = true;
                Fire(null, true);
                return;
            }
            if (current == null) return;
            stateTime += Time.deltaTime;
            foreach (var b in current.behaviours) Guard(() => b.OnStateUpdate(this, Info(), 0));
        }
    }
}

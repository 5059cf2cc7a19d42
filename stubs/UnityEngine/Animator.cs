/*
 * Stand-in for Unity's Animator and the animation assets it plays. The scene gives each Animator a
 * RuntimeAnimatorController holding its states as data (standing in for clips): a default state
 * played on enable and states entered by SetTrigger, each with a length, animation events sent
 * with SendMessage at their times, and StateMachineBehaviours whose OnStateExit runs at its end.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimatorState
    {
        public string name;
        public float length;
        public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    public class RuntimeAnimatorController : Object
    {
        public string defaultState;
        public readonly List<AnimatorState> states = new List<AnimatorState>();

        internal AnimatorState Find(string stateName) { return states.Find(s => s.name == stateName); }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        AnimatorState state;
        float stateTime;
        int nextEvent;

        /// <summary>The last trigger set, whether or not a state answered it (what the player sees).</summary>
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            Enter(runtimeAnimatorController == null ? null : runtimeAnimatorController.Find(name));
        }

        void Enter(AnimatorState next)
        {
            if (next == null) return;
            state = next;
            stateTime = 0;
            nextEvent = 0;
        }

        internal void Play()
        {
            if (runtimeAnimatorController != null) Enter(runtimeAnimatorController.Find(runtimeAnimatorController.defaultState));
        }

        internal void Stop() { state = null; }

        internal void Tick(float deltaTime)
        {
            AnimatorState playing = state;
            if (playing == null) return;
            stateTime += deltaTime;
            while (state == playing && nextEvent < playing.events.Count && playing.events[nextEvent].Key <= stateTime + 1e-4f)
            {
                gameObject.SendMessage(playing.events[nextEvent++].Value);
            }
            if (state == playing && stateTime >= playing.length - 1e-4f)
            {
                state = null;
                foreach (StateMachineBehaviour b in playing.behaviours) b.OnStateExit(this, new AnimatorStateInfo(), 0);
            }
        }
    }
}

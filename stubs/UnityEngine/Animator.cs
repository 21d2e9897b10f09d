// Stand-in for UnityEngine's Animator (headless, nothing is animated): Play(state) runs the animation
// events given to that state (as a clip's AnimationEvents would), by method name, on the MonoBehaviours of
// the Animator's GameObject, once that much animation time (scaled time x speed) has passed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        private class AnimationEventEntry
        {
            public string state;
            public float time;
            public string method;
        }

        [SerializeField] private List<AnimationEventEntry> m_Events = new List<AnimationEventEntry>();

        /// <summary>
        /// The controller's entry state: played from the start each time the Animator is enabled (on
        /// activation too), as Unity restarts an Animator. None when empty.
        /// </summary>
        public string defaultState;

        public float speed { get; set; } = 1f;

        private string m_State;
        private float m_StateTime;
        private int m_PlayFrame;
        private int m_PlayCount;
        private List<AnimationEventEntry> m_Pending = new List<AnimationEventEntry>();

        /// <summary>
        /// Registers an animation event of `state`: `method` is called `time` seconds into it. Kept
        /// through Instantiate.
        /// </summary>
        public void AddEvent(string state, float time, string method)
        {
            m_Events.Add(new AnimationEventEntry { state = state, time = time, method = method });
        }

        /// <summary>
        /// Starts the state from its beginning; the events run on later frames. Playing the state that is
        /// already playing changes nothing, as in Unity.
        /// </summary>
        public void Play(string stateName)
        {
            if (stateName == m_State)
            {
                return;
            }
            m_State = stateName;
            m_StateTime = 0f;
            m_PlayFrame = Time.frameCount;
            m_PlayCount++;
            m_Pending = m_Events.Where(e => e.state == stateName).OrderBy(e => e.time).ToList();
        }

        private void OnEnable()
        {
            if (!string.IsNullOrEmpty(defaultState))
            {
                m_State = null;
                Play(defaultState);
            }
        }

        /// <summary>
        /// Once a frame (Host.Step): advances every enabled, active Animator and runs its due events.
        /// </summary>
        internal static void StepAll()
        {
            foreach (Animator animator in Host.s_Components.OfType<Animator>().ToList())
            {
                animator.Advance();
            }
        }

        private void Advance()
        {
            if (!m_Live || m_State == null || Time.frameCount <= m_PlayFrame)
            {
                return;
            }
            m_StateTime += Time.deltaTime * speed;
            int playCount = m_PlayCount;
            while (m_Pending.Count > 0 && m_Pending[0].time <= m_StateTime)
            {
                AnimationEventEntry e = m_Pending[0];
                m_Pending.RemoveAt(0);
                Send(e);
                if (playCount != m_PlayCount || !m_Live)
                {
                    return;
                }
            }
        }

        private void Send(AnimationEventEntry e)
        {
            bool received = false;
            foreach (Component c in gameObject.m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed && Host.Call(c, e.method))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + e.method + "' on state '" + e.state + "' of " + name + " has no receiver!");
            }
        }
    }
}

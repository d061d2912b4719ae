// Stand-in for the Spine runtime and its Unity component (SkeletonAnimation, Spine.AnimationState):
// the current animation per track, a queue of added animations, and the Event event. There is no
// skeleton data: an animation's length comes from AnimationState.Durations (a queued animation
// waits for a finished one only when its length is known), and events are raised by the host with
// RaiseEvent where an animation's data would raise them.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class Event
    {
        public Event(EventData data) { Data = data; }
        public EventData Data { get; private set; }
        public override string ToString() { return Data.Name; }
    }

    public class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; private set; }
        /// <summary>Seconds; infinity when not known.</summary>
        public float Duration { get; private set; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        /// <summary>Seconds after the previous entry started at which this one starts.</summary>
        public float Delay;
        public float Time;
    }

    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

        public event EventDelegate Event;

        /// <summary>Animation lengths in seconds by name, as the skeleton data would give them (cleared on reset).</summary>
        public static readonly Dictionary<string, float> Durations = new Dictionary<string, float>();

        static AnimationState()
        {
            Engine.OnReset += () => Durations.Clear();
        }

        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, List<TrackEntry>> queued = new Dictionary<int, List<TrackEntry>>();

        static Animation Find(string name)
        {
            float d;
            return new Animation(name, Durations.TryGetValue(name, out d) ? d : float.PositiveInfinity);
        }

        List<TrackEntry> Queue(int track)
        {
            List<TrackEntry> q;
            if (!queued.TryGetValue(track, out q)) queued[track] = q = new List<TrackEntry>();
            return q;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry e;
            return current.TryGetValue(trackIndex, out e) ? e : null;
        }

        /// <summary>Plays the animation now on the track and drops what was queued there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Queue(trackIndex).Clear();
            var entry = new TrackEntry { Animation = Find(animationName), Loop = loop };
            current[trackIndex] = entry;
            return entry;
        }

        /// <summary>Queues the animation; a delay of 0 or less counts from the end of the one before.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            List<TrackEntry> q = Queue(trackIndex);
            TrackEntry last = q.Count > 0 ? q[q.Count - 1] : GetCurrent(trackIndex);
            if (last == null) return SetAnimation(trackIndex, animationName, loop);
            var entry = new TrackEntry { Animation = Find(animationName), Loop = loop, Delay = delay };
            if (delay <= 0) entry.Delay = Mathf.Max(0f, last.Animation.Duration + delay);
            q.Add(entry);
            return entry;
        }

        public void Update(float delta)
        {
            foreach (int track in new List<int>(current.Keys))
            {
                TrackEntry entry = current[track];
                entry.Time += delta;
                List<TrackEntry> q = Queue(track);
                while (q.Count > 0 && entry.Time >= q[0].Delay)
                {
                    TrackEntry next = q[0];
                    q.RemoveAt(0);
                    next.Time = entry.Time - next.Delay;
                    current[track] = entry = next;
                }
            }
        }

        /// <summary>Raises the Event event as the animation's data would (called by the host or tests).</summary>
        public void RaiseEvent(string eventName, int trackIndex = 0)
        {
            if (Event != null) Event(this, trackIndex, new Spine.Event(new EventData(eventName)));
        }
    }
}

public class SkeletonAnimation : MonoBehaviour
{
    public float timeScale = 1;
    public bool loop;
    Spine.AnimationState _state;

    public Spine.AnimationState state { get { return _state ?? (_state = new Spine.AnimationState()); } }

    /// <summary>The animation on track 0; setting it plays that animation (looping if loop is set).</summary>
    public string AnimationName
    {
        get
        {
            Spine.TrackEntry entry = state.GetCurrent(0);
            return entry == null ? null : entry.Animation.Name;
        }
        set { state.SetAnimation(0, value, loop); }
    }

    void Update() { state.Update(Time.deltaTime * timeScale); }
}

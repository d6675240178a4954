// Stand-in for the Spine runtime (Spine, Spine.Unity): animation state and track entries on the simulated clock; a clip completes after its time; no drawing.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class Event
    {
        public Event(float time, EventData data) { Time = time; Data = data; }
        public EventData Data { get; private set; }
        public float Time { get; private set; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
    }

    public class TrackEntry
    {
        internal float completedAt;
        public TrackEntry(int trackIndex, Animation animation, bool loop) { TrackIndex = trackIndex; Animation = animation; Loop = loop; }
        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float TrackTime { get; set; }
        public float AnimationEnd { get { return Animation.Duration; } }
        public bool IsComplete { get { return TrackTime >= Animation.Duration; } }
        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryDelegate End;
        internal void OnComplete() { if (Complete != null) Complete(this); }
        internal void OnEnd() { if (End != null) End(this); }
        public override string ToString() { return Animation.Name; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        /// <summary>Clip length when the skeleton data is not at hand.</summary>
        public const float DefaultDuration = 1f;
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;
        public event TrackEntryEventDelegate Event;
        public float TimeScale { get; set; } = 1f;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry old;
            if (tracks.TryGetValue(trackIndex, out old)) { old.OnEnd(); if (End != null) End(old); }
            // Any name is accepted and always lasts DefaultDuration. Spine looks the name up in
            // the skeleton data and throws when it is not found.
            TrackEntry entry = new TrackEntry(trackIndex, new Animation(animationName, DefaultDuration), loop);
            tracks[trackIndex] = entry;
            if (Start != null) Start(entry);
            return entry;
        }
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            // When the track is occupied, this returns the current entry and drops the name, loop
            // and delay. Spine queues a new entry to play after the current one and returns that
            // entry.
            return tracks.ContainsKey(trackIndex) ? tracks[trackIndex] : SetAnimation(trackIndex, animationName, loop);
        }
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            TrackEntry entry = SetAnimation(trackIndex, "<empty>", false);
            // The track empties at once, so GetCurrent gives null right away, and mixDuration is
            // ignored. Spine keeps an empty entry current while it mixes out.
            tracks.Remove(trackIndex);
            return entry;
        }
        /// <summary>
        /// Tracks are dropped without End events, which Spine raises for each cleared entry.
        /// </summary>
        public void ClearTracks() { tracks.Clear(); }
        public TrackEntry GetCurrent(int trackIndex) { TrackEntry e; return tracks.TryGetValue(trackIndex, out e) ? e : null; }

        /// <summary>Advances every track; Complete fires each time a clip reaches its end.</summary>
        public void Update(float delta)
        {
            foreach (TrackEntry entry in new List<TrackEntry>(tracks.Values))
            {
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                float d = entry.Animation.Duration;
                while (d > 0 && entry.TrackTime >= entry.completedAt + d)
                {
                    entry.completedAt += d;
                    entry.OnComplete();
                    if (Complete != null) Complete(entry);
                    if (!entry.Loop) { entry.completedAt = float.PositiveInfinity; break; }
                }
            }
        }
        internal void RaiseEvent(TrackEntry entry, Event e) { if (Event != null) Event(entry, e); }
    }

    public class Skeleton
    {
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public bool FlipX { get; set; }
        public string Skin { get; private set; }
        /// <summary>
        /// Any name is stored; Spine throws when the skin is not found.
        /// </summary>
        public void SetSkin(string skinName) { Skin = skinName; }
        public void SetSlotsToSetupPose() { }
        public void SetToSetupPose() { }
    }
}

namespace Spine.Unity
{
    /// <summary>The Spine animation player on a GameObject; AnimationName starts a looping clip on track 0.</summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        public Skeleton skeleton { get; private set; } = new Skeleton();
        public Skeleton Skeleton { get { return skeleton; } }
        public bool valid { get { return true; } }
        public virtual void Initialize(bool overwrite) { }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        private readonly AnimationState animationState = new AnimationState();
        public bool loop = true;
        public float timeScale = 1f;
        public AnimationState state { get { return animationState; } }
        public AnimationState AnimationState { get { return animationState; } }
        public string AnimationName
        {
            get { TrackEntry e = animationState.GetCurrent(0); return e == null ? null : e.Animation.Name; }
            set { if (string.IsNullOrEmpty(value)) animationState.SetEmptyAnimation(0, 0); else animationState.SetAnimation(0, value, loop); }
        }
        protected virtual void Update() { animationState.Update(Time.deltaTime * timeScale); }
    }

    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        private readonly AnimationState animationState = new AnimationState();
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public Skeleton Skeleton { get; private set; } = new Skeleton();
        public AnimationState AnimationState { get { return animationState; } }
        /// <summary>
        /// An empty body, so startingAnimation and startingLoop are never applied; Spine's
        /// SkeletonGraphic starts that animation when it initializes.
        /// </summary>
        public void Initialize(bool overwrite) { }
        protected virtual void Update() { animationState.Update(Time.deltaTime * timeScale); }
    }
}

namespace Spine.Unity.Examples
{
    /// <summary>Spine's example gauge: a fill animation posed at fillPercent.</summary>
    public class SpineGauge : MonoBehaviour
    {
        public float fillPercent = 0;
        public string fillAnimationName;
    }
}

// Stand-in for the Spine runtime (Spine namespace): AnimationState, TrackEntry, Event/EventData, Skeleton
// and the skeleton data, read from the placeholder file Resources/Spine/SkeletonData.json
// ({"<animation>": {"duration": s, "events": {"Hit": t}}}); an animation it does not list lasts 1 s, no events.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Spine
{
    public class EventData
    {
        public string Name;

        public EventData(string name)
        {
            Name = name;
        }
    }

    public class Event
    {
        public EventData Data;
        public float Time;

        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }
    }

    public class Animation
    {
        public string Name;
        public float Duration;
        public List<Event> Events = new List<Event>();
    }

    public class SkeletonData
    {
        private class AnimationEntry
        {
            public float duration;
            public Dictionary<string, float> events;
        }

        private static SkeletonData instance;
        private readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        public static SkeletonData Placeholder
        {
            get
            {
                if (instance == null)
                {
                    instance = new SkeletonData();
                    var asset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("Spine/SkeletonData");
                    if (asset != null)
                    {
                        var entries = JsonConvert.DeserializeObject<Dictionary<string, AnimationEntry>>(asset.text);
                        foreach (var pair in entries)
                        {
                            var animation = new Animation { Name = pair.Key, Duration = pair.Value.duration };
                            if (pair.Value.events != null)
                            {
                                foreach (var e in pair.Value.events)
                                {
                                    animation.Events.Add(new Event(e.Value, new EventData(e.Key)));
                                }
                                animation.Events.Sort((a, b) => a.Time.CompareTo(b.Time));
                            }
                            instance.animations[pair.Key] = animation;
                        }
                    }
                }
                return instance;
            }
        }

        public Animation FindAnimation(string name)
        {
            Animation animation;
            // An unknown name yields a new 1-second animation with no events here; Spine's
            // FindAnimation gives null, and its SetAnimation then throws.
            if (!animations.TryGetValue(name, out animation))
            {
                animation = new Animation { Name = name, Duration = 1f };
                animations[name] = animation;
            }
            return animation;
        }
    }

    public class Skeleton
    {
        public string Skin;

        public void SetSkin(string skinName)
        {
            // Any name is accepted and only stored; Spine's Skeleton.SetSkin throws when the
            // skeleton data has no skin of that name.
            Skin = skinName;
        }

        /// <summary>
        /// Empty here; in Spine it puts every slot's attachment and colour back to the setup pose.
        /// </summary>
        public void SetSlotsToSetupPose()
        {
        }
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public Animation Animation;
        public bool Loop;
        public float TrackTime;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public float TimeScale = 1f;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            var entry = new TrackEntry
            {
                TrackIndex = trackIndex,
                Animation = SkeletonData.Placeholder.FindAnimation(animationName),
                Loop = loop
            };
            tracks[trackIndex] = entry;
            Start?.Invoke(entry);
            return entry;
        }

        // Moves each track on by delta; raises the events passed and Complete at the end of each loop.
        public void Update(float delta)
        {
            // Event and Complete are raised from Update here; in Spine, Update only moves time on,
            // and they are raised when the state is applied to a skeleton.
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks[i];
                if (entry == null)
                {
                    continue;
                }
                float duration = entry.Animation.Duration;
                float from = entry.TrackTime;
                float to = from + delta;
                if (!entry.Loop && from >= duration)
                {
                    entry.TrackTime = to;
                    continue;
                }
                while (true)
                {
                    float end = duration > 0f ? System.Math.Min(to, duration) : to;
                    foreach (var e in entry.Animation.Events)
                    {
                        if (e.Time >= from && (e.Time < end || e.Time == end && end == duration))
                        {
                            Event?.Invoke(entry, e);
                            if (tracks[i] != entry)
                            {
                                break;
                            }
                        }
                    }
                    if (tracks[i] != entry || to < duration)
                    {
                        break;
                    }
                    Complete?.Invoke(entry);
                    if (tracks[i] != entry || !entry.Loop || duration <= 0f)
                    {
                        break;
                    }
                    from = 0f;
                    to -= duration;
                }
                if (tracks[i] == entry)
                {
                    entry.TrackTime = to;
                }
            }
        }
    }
}

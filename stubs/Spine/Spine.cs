// Stand-in for the Spine runtime: nothing is drawn; an animation set on a track "plays" for
// att_animationSeconds of game time, then Complete fires (a looped one starts over).
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public string AnimationName { get; internal set; }
        public bool Loop { get; internal set; }
        internal float m_elapsed;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Complete;

        /// <summary>how long any animation lasts here</summary>
        public static float att_animationSeconds = 1f;

        private readonly System.Collections.Generic.Dictionary<int, TrackEntry> m_tracks = new System.Collections.Generic.Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry e = new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop };
            m_tracks[trackIndex] = e;
            return e;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            m_tracks.TryGetValue(trackIndex, out TrackEntry e);
            return e;
        }

        public void ClearTrack(int trackIndex) { m_tracks.Remove(trackIndex); }

        public void Update(float delta)
        {
            foreach (TrackEntry e in new System.Collections.Generic.List<TrackEntry>(m_tracks.Values))
            {
                e.m_elapsed += delta;
                if (e.m_elapsed < att_animationSeconds) continue;
                // A non-looped track is dropped once it completes, so GetCurrent then gives null.
                // In the Spine runtime a finished non-looped entry stays current until it is
                // cleared or replaced.
                if (e.Loop) e.m_elapsed = 0f;
                else m_tracks.Remove(e.TrackIndex);
                if (Complete != null) Complete(e);
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        public string startingAnimation = "";
        public bool startingLoop;

        private AnimationState m_state;
        public AnimationState AnimationState { get { return m_state ?? (m_state = new AnimationState()); } }

        void Update() { AnimationState.Update(Time.deltaTime); }
    }
}

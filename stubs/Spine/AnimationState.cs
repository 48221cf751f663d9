// Stand-in for the Spine runtime (namespace Spine): AnimationState keeps the animation set on each track.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public string AnimationName { get; internal set; }
        public bool Loop { get; internal set; }

        public override string ToString()
        {
            return AnimationName;
        }
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop };
            m_Tracks[trackIndex] = entry;
            return entry;
        }
    }
}

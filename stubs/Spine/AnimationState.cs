// Stand-in for the Spine runtime (namespace Spine): AnimationState hands back the entry of the animation set on a track.
namespace Spine
{
    public class TrackEntry
    {
        public string AnimationName { get; internal set; }
    }

    public class AnimationState
    {
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry { AnimationName = animationName };
        }
    }
}

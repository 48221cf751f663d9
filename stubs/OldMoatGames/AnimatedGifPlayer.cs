// Stand-in for the Old Moat Games "Animated GIF Player" asset: the player component and where it reads its file.
using UnityEngine;

namespace OldMoatGames
{
    public enum GifPath
    {
        StreamingAssetsPath,
        PersistentDataPath,
        TemporaryCachePath
    }

    public enum GifPlayerState
    {
        Disabled,
        Playing
    }

    public class AnimatedGifPlayer : MonoBehaviour
    {
        public GifPath Path = GifPath.StreamingAssetsPath;
        public string FileName = "";

        public GifPlayerState State { get; private set; }

        // Nothing is decoded: the player only starts playing the named file.
        public void Init()
        {
            State = GifPlayerState.Playing;
        }
    }
}

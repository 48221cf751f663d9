// Stand-in for the Old Moat Games "Animated GIF Player" asset: the player component and where it reads its file.
using UnityEngine;

namespace OldMoatGames
{
    public enum GifPath
    {
        StreamingAssetsPath
    }

    public class AnimatedGifPlayer : MonoBehaviour
    {
        public GifPath Path = GifPath.StreamingAssetsPath;
        public string FileName = "";

        // Nothing is decoded: the player has nothing to start.
        public void Init()
        {
        }
    }
}

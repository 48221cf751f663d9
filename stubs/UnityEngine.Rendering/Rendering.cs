// Stand-in for the Unity engine: UnityEngine.Rendering (blend modes).
namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        OneMinusSrcAlpha = 10
    }
}

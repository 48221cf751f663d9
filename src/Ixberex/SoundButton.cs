using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A button's click sound; defaultClickSound names the sound that buttons play.
    /// </summary>
    public class SoundButton : MonoBehaviour
    {
        public static string defaultClickSound = "Click";
    }
}

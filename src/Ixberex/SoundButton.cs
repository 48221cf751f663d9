using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Plays a sound when the Button on the same object is clicked: its own sound name, or the
    /// default click sound when none is set.
    /// </summary>
    public class SoundButton : MonoBehaviour
    {
        public static string defaultClickSound = "Click";

        [SerializeField]
        private string m_SoundName;

        private void Awake()
        {
            Button button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnClick);
            }
        }

        private void OnClick()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(string.IsNullOrEmpty(m_SoundName) ? defaultClickSound : m_SoundName);
        }
    }
}

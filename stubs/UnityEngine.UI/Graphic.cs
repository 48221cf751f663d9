// Stand-in for Unity's UnityEngine.UI graphics: Graphic (colour), Image (sprite, fill) and Text.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        protected Color m_Color = Color.white;

        /// <summary>
        /// Only stores the colour, while Unity's Graphic also marks its vertices dirty so it
        /// redraws.
        /// </summary>
        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}

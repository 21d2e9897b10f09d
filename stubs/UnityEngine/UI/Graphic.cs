// Stand-in for UnityEngine.UI's Graphic, Text, Image and GraphicRaycaster (headless: nothing is drawn;
// they keep what the scripts set so it can be read back and printed).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] protected Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>
        /// Would size the RectTransform to the sprite; no layout is kept headless, so nothing changes.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    /// <summary>
    /// Lets a Canvas receive pointer input in Unity; here only its presence matters (added/removed by the guides).
    /// </summary>
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}

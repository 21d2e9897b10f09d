// Stand-in for UnityEngine's Sprite and SpriteRenderer (headless, nothing drawn): a named placeholder and
// the renderer that holds it.
namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder; get one with Resources.Load&lt;Sprite&gt;(path), named by the path.
    /// </summary>
    public sealed class Sprite : Object
    {
        internal Sprite(string name)
        {
            m_Name = name ?? "";
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}

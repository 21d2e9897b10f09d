// Stand-in for UnityEngine's AudioSource and AudioClip (headless, silent): they keep what the scripts set.
namespace UnityEngine
{
    /// <summary>
    /// A silent placeholder; get one with Resources.Load&lt;AudioClip&gt;(path), named by the path.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public float length { get; }

        internal AudioClip(string name, float length)
        {
            m_Name = name ?? "";
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float spatialBlend;
        public bool loop;

        private bool m_Playing;

        /// <summary>
        /// True from Play to Stop while the source is enabled and active (nothing is heard).
        /// </summary>
        public bool isPlaying
        {
            get { return m_Playing && enabled && gameObject.activeInHierarchy; }
        }

        public void Play()
        {
            m_Playing = clip != null;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}

// Stand-in for UnityEngine's Quaternion (headless, translation-only maths): it only carries Euler angles,
// from a transform's rotation to Instantiate.
namespace UnityEngine
{
    public struct Quaternion
    {
        private Vector3 m_Euler;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public Vector3 eulerAngles
        {
            get { return m_Euler; }
            set { m_Euler = value; }
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { m_Euler = euler };
        }
    }
}

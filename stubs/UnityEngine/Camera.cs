// Stand-in for UnityEngine's Camera (headless, nothing rendered): Camera.main finds the scene's main camera.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera" or named "Main Camera".
        /// </summary>
        public static Camera main
        {
            get
            {
                return Host.s_Components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy
                    && (c.gameObject.tag == "MainCamera" || c.gameObject.name == "Main Camera"));
            }
        }
    }
}

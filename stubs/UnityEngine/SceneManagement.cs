// Stand-in for UnityEngine.SceneManagement: some scripts import the namespace but call nothing in it;
// the one scene is built by the start, so SceneManager only makes the namespace exist.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

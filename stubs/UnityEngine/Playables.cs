// Stand-in for UnityEngine.Playables: KillerController imports the namespace but calls nothing in it;
// PlayableDirector only makes the namespace exist.
namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
    }
}

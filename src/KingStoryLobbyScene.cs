/*
 * Empty component; adding it to an object adds no behaviour.
 */
using UnityEngine;

public class KingStoryLobbyScene : MonoBehaviour {
    
}

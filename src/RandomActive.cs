/*
 * On Start, activates one object from the list, chosen uniformly at random.
 */
using UnityEngine;

public class RandomActive : MonoBehaviour {
    [SerializeField] private GameObject[] m_ActiveGroups;

    private void Start() {
        m_ActiveGroups[Random.Range(0, m_ActiveGroups.Length)].SetActive(true);
    }
}

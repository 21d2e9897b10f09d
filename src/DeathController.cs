/*
 * Shows a death scene: it turns on the killer's weapon, optional clothes and one age variant, then
 * moves itself under the assassination root and activates.
 */
using UnityEngine;

public class DeathController : MonoBehaviour 
{
    [SerializeField]GameObject[] m_WeaponPrefabs;
    [SerializeField] GameObject m_ClothesPrefab;
    [SerializeField] GameObject[] m_YearPerfabs;

    public void Death(PlayerController _Killer, bool _Clothes = false, int _Year = -1)
    {
        // Indexed by the killer's enum value; an empty slot shows no weapon.
        if (m_WeaponPrefabs[(int)_Killer])
        {
            m_WeaponPrefabs[(int)_Killer].SetActive(true);
        }

        if (_Clothes)
        {
            m_ClothesPrefab.SetActive(true);
        }
        
        // A negative year, including the default -1, leaves the age children as they are.
        if (_Year >= 0)
        {
            // All variants are hidden first, so exactly one stays visible.
            foreach (GameObject _YearGameObject in m_YearPerfabs)
            {
                _YearGameObject.SetActive(false);
            }

            m_YearPerfabs[_Year].SetActive(true);
        }

        transform.SetParent(GameManager.Instance.AssassinateRoot.transform);
        gameObject.SetActive(true);
    }
}

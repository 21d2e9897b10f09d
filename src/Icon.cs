/*
 * Keeps this object active only when TJApp.channel equals the tested channel string.
 */
using UnityEngine;
public class Icon : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(TJApp.channel.Equals("4399"));
    }
}

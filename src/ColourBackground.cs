/*
 * Full-screen colour flash. Show sets the image to a transparent colour and starts a coroutine
 * that fades it in, holds it, fades it out and hides the object again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ColourBackground : MonoBehaviour
{
    public static ColourBackground Instance;
    [SerializeField] Image m_Image;
    [SerializeField] AudioClip[] m_DeathAudioClips;

    private void Awake()
    {
        Instance = this;
        // Starts hidden; Show reactivates it, which the coroutine needs in order to run.
        gameObject.SetActive(false);
    }

    public void Show(Color _Color, float _AlphaStep = 0.01f, float _LifeTime = 3.0f)
    {
        if (_Color == Color.red)
        {
            // Random.Range with int bounds excludes the max, so any clip may be picked.
            LevelManager.Play2DAudioClips(m_DeathAudioClips[Random.Range(0, m_DeathAudioClips.Length)], 1.0f);
        }

        // Alpha always starts at 0, whatever alpha the caller passed.
        _Color.a = 0;
        gameObject.SetActive(true);
        m_Image.color = _Color;
        StartCoroutine(ShowFunction(_AlphaStep, _LifeTime));
    }

    IEnumerator ShowFunction(float _AlphaStep, float _LifeTime)
    {
        Color curColor = m_Image.color;

        while (true)
        {
            if (m_Image.color.a >= 1.0f)
            {
                break;
            }
            else
            {
                // Alpha rises by _AlphaStep once per frame; with a step of 0.1 the fade-in takes
                // about 10 frames.
                curColor.a += _AlphaStep;
                m_Image.color = curColor;
                yield return null;
            }
        }

        // The hold uses scaled time, so it stalls while timeScale is 0.
        yield return new WaitForSeconds(_LifeTime);

        while (true)
        {
            if (m_Image.color.a <= 0.0f)
            {
                break;
            }
            else
            {
                // Fades back down at the same per-frame step until alpha reaches 0 or below.
                curColor.a -= _AlphaStep;
                m_Image.color = curColor;
                yield return null;
            }
        }

        gameObject.SetActive(false);
    }
}

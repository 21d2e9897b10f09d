using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A "+count" currency pop-up. Each CurrencyEffect in the scene serves one currency type;
/// PlayEffect shows that type's effect object at a position, floats it up and hides it again.
/// </summary>
public class CurrencyEffect : MonoBehaviour
{
    public enum CurrencyType
    {
        coin,
        diamond
    }

    /// <summary>
    /// The currency this effect shows.
    /// </summary>
    public CurrencyType currencyType;
    /// <summary>
    /// The icon that flies up; hidden while no effect plays.
    /// </summary>
    public Transform effectObj;
    /// <summary>
    /// Shows the amount, e.g. "+100".
    /// </summary>
    public Text countText;

    /// <summary>
    /// Distance the icon rises, and how long the rise takes.
    /// </summary>
    const float riseHeight = 200f;
    const float riseTime = 0.8f;

    static Dictionary<CurrencyType, CurrencyEffect> effects = new Dictionary<CurrencyType, CurrencyEffect>();

    private void Awake()
    {
        effects[currencyType] = this;
        effectObj.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (effects.TryGetValue(currencyType) == this)
        {
            effects.Remove(currencyType);
        }
    }

    /// <summary>
    /// Plays the effect of that currency at the world position from; nothing happens when no
    /// effect of that type exists.
    /// </summary>
    public static void PlayEffect(CurrencyType type, int count, Vector3 from)
    {
        CurrencyEffect effect = effects.TryGetValue(type);
        if (effect == null)
        {
            Debug.LogWarning("没有" + type + "特效");
            return;
        }
        effect.Play(count, from);
    }

    void Play(int count, Vector3 from)
    {
        // A new play restarts the pop-up instead of stacking another rise on it.
        effectObj.DOKill();
        effectObj.gameObject.SetActive(true);
        effectObj.position = from;
        effectObj.localScale = Vector3.one;
        countText.text = "+" + count;
        effectObj.DOScale(Vector3.one * 1.2f, riseTime).SetUpdate(true);
        effectObj.DOLocalMoveY(effectObj.localPosition.y + riseHeight, riseTime).SetUpdate(true).OnComplete(() =>
        {
            effectObj.gameObject.SetActive(false);
            effectObj.localScale = Vector3.one;
        });
    }
}

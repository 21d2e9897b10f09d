using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base of every UI panel that UIManager.GetPanel loads from Resources/UI. OnStart shows the panel
/// with a short pop-in and OnEnd hides it with a short shrink; both tweens run on unscaled time so
/// panels still open and close while Time.timeScale is 0.
/// </summary>
public class BasePanel : MonoBehaviour
{
    /// <summary>
    /// Length of the entrance and exit tweens, in seconds.
    /// </summary>
    const float tweenTime = 0.2f;
    /// <summary>
    /// Scale the panel pops in from and shrinks to.
    /// </summary>
    const float smallScale = 0.8f;

    /// <summary>
    /// The running entrance or exit tween; a new one kills it, so a panel reopened while it is
    /// still closing is not hidden by the old exit.
    /// </summary>
    Tween panelTween;

    /// <summary>
    /// True from OnEnd until the panel is hidden, so buttons can ignore taps during the close.
    /// </summary>
    public bool Closing { get; private set; }

    public virtual void OnEnter()
    {
        OnStart();
    }

    public virtual void OnExit()
    {
        OnEnd();
    }

    public virtual void SetInfomation(params object[] args)
    {
    }

    /// <summary>
    /// Activates the panel, scales it from 0.8 to 1 in 0.2 s, then runs onComplete.
    /// </summary>
    protected void OnStart(Action onComplete = null)
    {
        KillPanelTween();
        Closing = false;
        gameObject.SetActive(true);
        transform.localScale = Vector3.one * smallScale;
        panelTween = transform.DOScale(Vector3.one, tweenTime).SetUpdate(true).OnComplete(() =>
        {
            panelTween = null;
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// Scales the panel down to 0.8 in 0.2 s, deactivates it and restores its scale, then runs
    /// onComplete. Closing stays true until then.
    /// </summary>
    protected void OnEnd(Action onComplete = null)
    {
        KillPanelTween();
        Closing = true;
        panelTween = transform.DOScale(Vector3.one * smallScale, tweenTime).SetUpdate(true).OnComplete(() =>
        {
            panelTween = null;
            gameObject.SetActive(false);
            transform.localScale = Vector3.one;
            Closing = false;
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// Stops only this panel's own open/close tween (a killed tween does not run its OnComplete);
    /// other tweens on the same transform, such as the timers some panels run on it, keep going.
    /// </summary>
    void KillPanelTween()
    {
        if (panelTween != null)
        {
            panelTween.Kill();
            panelTween = null;
        }
    }
}

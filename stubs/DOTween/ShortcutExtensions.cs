// Stand-in for DOTween's shortcut extensions (DG.Tweening: Transform moves, scale, rotation, DOKill, and
// the UI module's Text.DOText). Start values are read when the tween first runs, as DOTween does.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration, () => from = target.localPosition.x, p =>
            {
                Vector3 v = target.localPosition;
                v.x = from + (endValue - from) * p;
                target.localPosition = v;
            }));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration, () => from = target.localPosition.y, p =>
            {
                Vector3 v = target.localPosition;
                v.y = from + (endValue - from) * p;
                target.localPosition = v;
            }));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.one;
            return DOTween.Add(new Tweener(target, duration, () => from = target.localScale,
                p => target.localScale = from + (endValue - from) * p));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Turns the Euler angles to endValue the short way round on each axis.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            Vector3 delta = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                from = target.eulerAngles;
                delta = new Vector3(Wrap(endValue.x - from.x), Wrap(endValue.y - from.y), Wrap(endValue.z - from.z));
            }, p => target.eulerAngles = from + delta * p));
        }

        /// <summary>
        /// Kills the running tweens made on this target (not those inside a Sequence); returns how many.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }

        /// <summary>
        /// Types endValue in over the duration: its first characters replace the text's while the
        /// old text's remainder shrinks away; at the end the text is endValue.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            string from = "";
            endValue = endValue ?? "";
            return DOTween.Add(new Tweener(target, duration, () => from = target.text, p =>
            {
                int n = (int)System.Math.Round(endValue.Length * p);
                n = n < 0 ? 0 : n > endValue.Length ? endValue.Length : n;
                int total = (int)System.Math.Round(from.Length + (endValue.Length - from.Length) * p);
                int keep = System.Math.Max(0, System.Math.Min(from.Length - n, total - n));
                string rest = keep > 0 ? from.Substring(n, keep) : "";
                target.text = endValue.Substring(0, n) + rest;
            }));
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            if (angle > 180f)
            {
                angle -= 360f;
            }
            else if (angle < -180f)
            {
                angle += 360f;
            }
            return angle;
        }
    }
}

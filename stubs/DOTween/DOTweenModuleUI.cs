// Plain stand-in for part of DOTween (DG.Tweening), written for this project: shortcuts on UI types.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>DO* shortcuts on Graphic, Image and RectTransform (DOTween's UI module).</summary>
    public static class DOTweenModuleUI
    {
        /// <summary>Tweens the graphic's color.</summary>
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, x => target.color = x, endValue, duration, ColorOps.Instance, target);
        }

        /// <summary>Tweens the alpha of the graphic's color.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Make(() => target.color.a, x =>
            {
                Color c = target.color;
                c.a = x;
                target.color = c;
            }, endValue, duration, FloatOps.Instance, target);
        }

        /// <summary>Tweens the image's color.</summary>
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOColor((Graphic)target, endValue, duration);
        }

        /// <summary>Tweens the alpha of the image's color.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOFade((Graphic)target, endValue, duration);
        }

        /// <summary>Tweens the image's fill amount (clamped to 0..1 like Image does).</summary>
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            if (endValue > 1f)
            {
                endValue = 1f;
            }
            else if (endValue < 0f)
            {
                endValue = 0f;
            }
            return DOTween.Make(() => target.fillAmount, x => target.fillAmount = x, endValue, duration, FloatOps.Instance, target);
        }

        /// <summary>Tweens the anchored position.</summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Tweener t = DOTween.Make(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration,
                Vector2Ops.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }

        /// <summary>Tweens the anchored position's X.</summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            Tweener t = DOTween.Make(() => target.anchoredPosition.x, x =>
            {
                Vector2 p = target.anchoredPosition;
                p.x = x;
                target.anchoredPosition = p;
            }, endValue, duration, FloatOps.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }

        /// <summary>Tweens the anchored position's Y.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            Tweener t = DOTween.Make(() => target.anchoredPosition.y, y =>
            {
                Vector2 p = target.anchoredPosition;
                p.y = y;
                target.anchoredPosition = p;
            }, endValue, duration, FloatOps.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }

        /// <summary>Tweens the size delta.</summary>
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Tweener t = DOTween.Make(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, Vector2Ops.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }
    }
}

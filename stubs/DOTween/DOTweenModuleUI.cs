// Plain stand-in for part of DOTween (DG.Tweening), written for this project: shortcuts on UI types.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>DO* shortcuts on Graphic, Image and RectTransform (DOTween's UI module).</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Make(() => target.color.a, x =>
            {
                Color c = target.color;
                c.a = x;
                target.color = c;
            }, endValue, duration, FloatOps.Instance, target);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOFade((Graphic)target, endValue, duration);
        }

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
    }
}

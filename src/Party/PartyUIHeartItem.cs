/*
 * One heart slot in a row, whose FillImage alpha shows whether it is filled. The fill fades over
 * 0.2 seconds after an optional delay, or changes at once. IsFilled flips as soon as Show or Hide
 * is called, before any delayed fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Party
{
    public class PartyUIHeartItem : MonoBehaviour
    {

        #region Public Field
        public Image FillImage;
        public Image BackgroundImage;
        #endregion
        #region Property
        public bool IsFilled { get; private set; }
        #endregion
        #region Mono


        // Use this for initialization
        void Start()
        {



        }

        // Update is called once per frame
        void Update()
        {


        }

        #endregion
        #region Public Method
        public void Show(float delay = 0, bool isImmediately = false)
        {
            // A fade still running from an earlier call would undo this one.
            FillImage.DOKill();
            if (isImmediately)
            {
                // Setting white also resets the fill's tint to white, not only its alpha.
                FillImage.color = Color.white;
            }
            else
            {
                // E.g. Show(0.3f) leaves the fill unchanged for 0.3 seconds and reaches full alpha
                // at 0.5 seconds.
                FillImage.DOFade(1, 0.2f).SetDelay(delay);
            }
            IsFilled = true;
        }
        public void Hide(float delay = 0, bool isImmediately = false)
        {
            FillImage.DOKill();
            if (isImmediately)
            {
                FillImage.color = new Color(1, 1, 1, 0);
            }
            else
            {
                FillImage.DOFade(0, 0.2f).SetDelay(delay);
            }
            IsFilled = false;
        }
        #endregion
    }
}

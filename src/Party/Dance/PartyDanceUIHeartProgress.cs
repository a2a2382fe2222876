/*
 * Drives a three-heart progress bar from a count of successes measured against a total set by
 * Init. Each AddHeart call turns the running ratio into fill amounts: Image3 fills over the first
 * half, Image2 from 0.5 to 0.8 and Image1 from 0.8 to 0.95, and at 0.95 all three are full. A
 * marker moves to the top of the fill of whichever image is filling. The text shows how many
 * hearts are fully earned, not the raw count.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Party.Dance
{
    public class PartyDanceUIHeartProgress : MonoBehaviour
    {
        public Text HeartNumber;
        public RectTransform HeartProgressObject;
        public Image HeartProgressImage1;
        public Image HeartProgressImage2;
        public Image HeartProgressImage3;
        private int totalHeartValue;
        private int currentHeart;
        private int characterCount;

        public int CurrentGetHeart { get; private set; }
        void Start()
        {
        }

        void Update()
        {
        }

        /// <summary>
        /// Must run before AddHeart, because it sets the denominator and clears every fill, counter
        /// and the label.
        /// </summary>
        public void Init(int totalValue, int characterNumber)
        {
            totalHeartValue = totalValue;
            characterCount = characterNumber;
            HeartProgressImage1.fillAmount = 0;
            HeartProgressImage2.fillAmount = 0;
            HeartProgressImage3.fillAmount = 0;
            currentHeart = 0;
            CurrentGetHeart = 0;
            HeartNumber.text = "0";
        }

        public void AddHeart()
        {
            currentHeart += 1;
            // Float division turns the integer counts into a fraction, so 7 of 20 gives 0.35. If
            // the total was zero, the ratio is infinity and the last branch fills everything.
            float ratio = currentHeart / (float)totalHeartValue;
            if(ratio < 0.5f)
            {
                // 第一颗
                HeartProgressImage3.fillAmount = ratio * 2;
                HeartProgressImage2.fillAmount = 0;
                HeartProgressImage1.fillAmount = 0;
                CurrentGetHeart = 0;
                // The marker's y is the image's y plus its filled height, so a fill of 0.7 on an
                // image 100 high puts the marker 70 above the image's anchored y.
                HeartProgressObject.anchoredPosition = new Vector2(HeartProgressObject.anchoredPosition.x, HeartProgressImage3.rectTransform.anchoredPosition.y + HeartProgressImage3.fillAmount * HeartProgressImage3.rectTransform.sizeDelta.y);
            }
            else if(ratio < 0.8f)
            {
                // 第二颗
                HeartProgressImage3.fillAmount = 1;
                // Rescales the 0.3 span from 0.5 to 0.8 onto 0 to 1 by multiplying by 10/3, so a
                // ratio of 0.65 gives 0.5.
                HeartProgressImage2.fillAmount = (ratio - 0.5f) * 10 / 3;
                HeartProgressImage1.fillAmount = 0;
                CurrentGetHeart = 1;
                HeartProgressObject.anchoredPosition = new Vector2(HeartProgressObject.anchoredPosition.x, HeartProgressImage2.rectTransform.anchoredPosition.y + HeartProgressImage2.fillAmount * HeartProgressImage2.rectTransform.sizeDelta.y);
            }
            else if(ratio < 0.95f)
            {
                // 第三颗
                HeartProgressImage3.fillAmount = 1;
                HeartProgressImage2.fillAmount = 1;
                // Rescales the 0.15 span from 0.8 to 0.95 onto 0 to 1 by multiplying by 20/3, so a
                // ratio of 0.875 gives 0.5.
                HeartProgressImage1.fillAmount = (ratio - 0.8f) * 20 / 3;

                CurrentGetHeart = 2;
                HeartProgressObject.anchoredPosition = new Vector2(HeartProgressObject.anchoredPosition.x, HeartProgressImage1.rectTransform.anchoredPosition.y + HeartProgressImage1.fillAmount * HeartProgressImage1.rectTransform.sizeDelta.y);
            }
            else
            {
                HeartProgressImage3.fillAmount = 1;
                HeartProgressImage2.fillAmount = 1;
                HeartProgressImage1.fillAmount = 1;
                CurrentGetHeart = 3;
                HeartProgressObject.anchoredPosition = new Vector2(HeartProgressObject.anchoredPosition.x, HeartProgressImage1.rectTransform.anchoredPosition.y + HeartProgressImage1.rectTransform.sizeDelta.y);
            }

            HeartNumber.text = CurrentGetHeart.ToString();
        }
    }
}

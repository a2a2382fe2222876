/*
 * A gift box that shows a heart count and opens when triggered. Init stores the count and writes
 * it to every number text. ReduceNumberToZero later counts that stored value down to zero on the
 * texts and hides them. Open plays the open animation, effect and sound while shrinking the
 * crystal heart. Clicking the box only shakes it and plays a guide sound, throttled and ignored
 * during a drag.
 */
using UnityEngine;
using DG.Tweening;

namespace Party {
    public class PartyBuildingBox : MonoBehaviour {
        public Animator BoxAnimator;
        public ParticleSystem OpenEffect;
        public Transform HeartPosition;
        public TextMesh[] NumberText;

        public Transform CrystalHeartTransform;
        public ParticleSystem CrystalHeartEffect;

        /// <summary>
        /// Time of the last shake; clicks within 0.32 s of it are ignored.
        /// </summary>
        private float lastClickTime = 0;
        private bool isDrag = false;
        /// <summary>
        /// Set by Init and read by ReduceNumberToZero as the starting value of the countdown.
        /// </summary>
        private int heartNumber = 0;

        // Use this for initialization
        void Start() {
            EventTriggerListener.Get(gameObject).onClick = BoxOnClick;
            EventTriggerListener.Get(gameObject).onBeginDrag = BoxOnDragBegin;
            EventTriggerListener.Get(gameObject).onEndDrag = BoxOnDragEnd;
        }

        // Update is called once per frame
        void Update() {

        }

        public void Init(int number) {
            heartNumber = number;

            for (int i = 0; i < NumberText.Length; i++) {
                NumberText[i].text = number.ToString();
            }
        }

        public void Open() {
            BoxAnimator.SetTrigger("Open");
            OpenEffect.gameObject.SetActive(true);
            OpenEffect.Play();

            SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼盒打开);

            CrystalHeartTransform.DOScale(0, 0.5f);
            CrystalHeartEffect.gameObject.SetActive(false);
            CrystalHeartEffect.Stop();
        }

        public void ReduceNumberToZero(float time) {
            // Delay before counting so the count ends at time; 5 hearts gives 5/4 = 1.25 s of
            // delay and time - 1.25 s of counting. One heart counts down at once, with no delay.
            float rate = heartNumber > 1 ? (float)heartNumber / (heartNumber - 1) : 0;
            int intValue = heartNumber;

            // Tweens an int from heartNumber to 0, so the texts step through whole numbers;
            // OnUpdate writes each value and OnComplete hides the texts.
            DOTween.To(() => {
                return intValue;
            }, (x) => {
                intValue = x;
            }, 0, time - rate).OnUpdate(() => {
                for (int i = 0; i < NumberText.Length; i++) {
                    NumberText[i].text = intValue.ToString();
                }
            }).SetDelay(rate).OnComplete(() => {
                for (int i = 0; i < NumberText.Length; i++) {
                    NumberText[i].gameObject.SetActive(false);
                }
            });
        }

        private void BoxOnClick(GameObject target) {
            // Needs the scene to allow control, more than 0.32 s since the last shake and no drag
            // in progress.
            if (PartySceneManager.Instance.CanControl && Time.time - lastClickTime > 0.32f && isDrag == false) {
                lastClickTime = Time.time;
                BoxAnimator.SetTrigger("Shake");
                SoundPlayManager.PlayGuideSound(PartyGuideSounds.爱心还不够哦不能打开礼盒);
            }
        }

        private void BoxOnDragBegin(GameObject target) {
            // Raised for the whole drag so a click arriving meanwhile does not shake the box.
            isDrag = true;
        }

        private void BoxOnDragEnd(GameObject target) {
            isDrag = false;
        }
    }
}

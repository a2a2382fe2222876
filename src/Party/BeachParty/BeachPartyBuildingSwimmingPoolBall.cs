/*
 * Makes a pool ball dip when clicked. A click counts at most once per second: it snaps the ball
 * back to its start position, sinks it 1 unit in 0.2 s, springs it back to local y 0 in 0.8 s with
 * an overshoot ease, and starts the water effect.
 */
using DG.Tweening;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingSwimmingPoolBall : MonoBehaviour
    {
        public ParticleSystem WaterEffect;

        float lastClickTime = 0;
        Vector3 originalPosition;
        // Start is called before the first frame update
        void Start()
        {
            EventTriggerListener.Get(this.gameObject).onClick = BallOnClick;
            // The start position is captured once, so every accepted click restarts the dip from
            // the same place even if a previous tween is mid-way.
            originalPosition = transform.localPosition;
        }

        // Update is called once per frame
        void Update()
        {

        }
        public void ShowEffect()
        {
            WaterEffect.gameObject.SetActive(true);
        }
        public void HideEffect()
        {
            WaterEffect.gameObject.SetActive(false);
        }
        void BallOnClick(GameObject target)
        {
            // Clicks less than one second after the last accepted one are ignored.
            if(Time.time-lastClickTime>1)
            {
                lastClickTime = Time.time;
                transform.localPosition = originalPosition;
                transform.DOLocalMoveY(-1f, 0.2f).OnComplete(()=>{ transform.DOLocalMoveY(0, 0.8f).SetEase(Ease.OutBack); });
                ShowEffect();
                WaterEffect.Play();
            }
        }
    }
}

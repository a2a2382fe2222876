/*
 * Plays a toy animation when ToyObject is clicked. The "点击" trigger fires at most once per 4.5 s:
 * isPlaying blocks further clicks until DelayReset clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Party.BeachParty
{
    /// <summary>
    /// 派对泳池的玩具
    /// </summary>
    public class BeachPartyBuildingSwimmingPoolToy : MonoBehaviour
    {
        public Animator ToyAnimator;
        public GameObject ToyObject;

        /// <summary>
        /// Set on an accepted click and cleared 4.5 s later.
        /// </summary>
        private bool isPlaying = false;
        // Start is called before the first frame update
        void Start()
        {
            EventTriggerListener.Get(ToyObject).onClick = ToyOnClick;
        }

        // Update is called once per frame
        void Update()
        {

        }

        void ToyOnClick(GameObject target)
        {
            if (!isPlaying)
            {
                isPlaying = true;
                ToyAnimator.SetTrigger("点击");
                StartCoroutine(DelayReset());
            }
        }

        IEnumerator DelayReset()
        {
            // The 4.5 s lockout is a fixed wait, not tied to the animation's real length.
            yield return new WaitForSeconds(4.5f);
            isPlaying = false;
        }
    }
}

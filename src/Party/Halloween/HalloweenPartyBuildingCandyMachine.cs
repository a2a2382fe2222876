/*
 * Adds a clickable candy machine to a party building. A click while the building is focused and
 * the machine is idle plays the machine, and after about three seconds a random candy prefab
 * appears under CandyParent and becomes draggable. Only one candy exists at a time, because a new
 * run or everyone leaving the building destroys the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingCandyMachine : PartyBuildingItem
    {
        public Animator CandyMachineAnimator;

        public GameObject CandyParent;

        public GameObject CandyBall;

        public GameObject CandyMachineObject;

        public List<GameObject> CandyPrefabs;

        public ParticleSystem ShowCandyEffect;

        /// <summary>
        /// Blocks clicks while the ball is showing. It is cleared after 3.1 s, before the candy has
        /// finished appearing.
        /// </summary>
        private bool isRunning;

        private HalloweenPartyBuildingCandyMachineCandy candy;

        protected override void Start()
        {
            base.Start();
            EventTriggerListener.Get(CandyMachineObject).onClick = CandyMachineOnClick;
        }

        protected override void Update()
        {
            base.Update();
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            var _target_pos = base.PutCharacterToBuilding(character, isFromUI);
            // A null result means the character was not placed, so the character is stopped only
            // when placement succeeded.
            if (_target_pos != null)
            {
                character.StopMove();
            }
            return _target_pos;
        }

        private void CandyMachineOnClick(GameObject target)
        {
            if (!isRunning && isFocused)
            {
                isRunning = true;
                CandyMachineAnimator.SetTrigger("Play");
                StartCoroutine(MakeCandy());
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.糖果机);
                Singleton<PartyUIManager>.Instance.CloseCharacterSelectUI();
            }
        }

        private IEnumerator MakeCandy()
        {
            if (candy != null)
            {
                Destroy(candy.gameObject);
            }
            CandyBall.SetActive(true);
            yield return new WaitForSeconds(3.1f);
            CandyBall.SetActive(false);
            isRunning = false;
            // Random.Range with integers excludes the upper bound, so the index runs from 0 to
            // Count − 1, and the list needs at least one prefab.
            var _go = Utility.InstantiateGO(CandyPrefabs[UnityEngine.Random.Range(0, CandyPrefabs.Count)], CandyParent.transform);
            candy = _go.GetComponent<HalloweenPartyBuildingCandyMachineCandy>();
            // Two yoyo loops grow the candy to 1.2 and bring it back, taking 0.3 s each.
            candy.transform.DOScale(1.2f, 0.3f).SetLoops(2, LoopType.Yoyo);
            ShowCandyEffect.gameObject.SetActive(true);
            ShowCandyEffect.Play();
            yield return new WaitForSeconds(0.7f);

            // Dragging opens 0.7 s after the candy appears, once its 0.6 s pulse has finished.
            candy.SetCanDrag(true);
            yield return new WaitForSeconds(1f);
            ShowCandyEffect.gameObject.SetActive(false);
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            if (candy != null)
            {
                Destroy(candy.gameObject);
            }
        }
    }
}

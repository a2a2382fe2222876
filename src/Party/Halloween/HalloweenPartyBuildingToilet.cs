/*
 * Runs a toilet building with a curtain. Placing a character seats it, closes the curtain and
 * starts a timed coroutine that flushes, shakes the building, opens the curtain and moves the
 * character to ExitPosition. The curtain is a blend shape on Drape, driven by one tween at a time.
 * Picking the character up, or everyone leaving, stops the coroutine and opens the curtain. 长颈鹿
 * characters are placed at ChangjingluPosition, with their hat hidden until they leave.
 */
namespace Party.Halloween
{
    using DG.Tweening;
    using UnityEngine;

    public class HalloweenPartyBuildingToilet : PartyBuildingItem
    {
        public SkinnedMeshRenderer Drape;
        public Transform ExitPosition;
        public Transform ChangjingluPosition;
        private Coroutine characterPlayCoroutine;
        private PartyCharacter lastCharacter;
        /// <summary>
        /// Seconds for a full curtain move between weight 0 and 100; partial moves take a
        /// proportional share.
        /// </summary>
        private float drapePullTime = 0.5f;
        private Tweener drapeTweener;

        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            base.Update();
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform t = base.PutCharacterToBuilding(character, isFromUI);
            if (t != null)
            {
                ((HalloweenPartyCharacter)character).PlaySit();
                // Only one sequence runs at a time, so a new placement restarts the timing for the
                // new character.
                if (characterPlayCoroutine != null)
                {
                    StopCoroutine(characterPlayCoroutine);
                }
                characterPlayCoroutine = StartCoroutine(CharacterGoToToiletProgress(character));
                CloseDrape();

                if (lastCharacter != character && lastCharacter != null)
                {
                    lastCharacter.PutCharacterToTerrain(false);
                    lastCharacter = character;
                }

                if (character.CharacterType == CharactersEnum.长颈鹿)
				{
					character.HatParent.gameObject.SetActive(false);
					character.transform.position = ChangjingluPosition.position;
					
				}
            }
            return t;
        }

        private System.Collections.IEnumerator CharacterGoToToiletProgress(PartyCharacter character)
        {
            // Timeline from placement: flush sound at 2 s, shake from 2.5 s to 3 s, curtain opens
            // and the character stops at 4.5 s, then at 4.6 s the character moves to ExitPosition.
            yield return new WaitForSeconds(2);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.冲马桶);
            // The scale shake is delayed 0.5 s and lasts 0.5 s, so it ends inside the following
            // 2.5 s wait.
            BuildingObject.transform.DOShakeScale(0.5f, 0.3f, 8, 90, true).SetDelay(0.5f);
            yield return new WaitForSeconds(2.5f);
            OpenDrape();
            character.StopPlay();
            yield return new WaitForSeconds(0.1f);
            character.transform.position = ExitPosition.position;
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            base.OnCharacterOutBuilding(character);

            // Restores the hat that was hidden on placement.
            if (character.CharacterType == CharactersEnum.长颈鹿)
			{
				character.HatParent.gameObject.SetActive(true);
			}
        }

        public void OpenDrape()
        {
            // Kills any running curtain tween so that two tweens never write the same weight.
            if (drapeTweener != null)
            {
                drapeTweener.Kill(false);
            }
            float value = Drape.GetBlendShapeWeight(0);
            // Duration scales with the distance left: from weight 40 it is (100 - 40) * 0.01 * 0.5
            // = 0.3 s, and from 100 it is 0.
            float duration = (100 - value) * 0.01f * drapePullTime;
            // value is a local copy tweened from the current weight, and OnUpdate writes it into
            // blend shape 0 on each step.
            drapeTweener = DOTween.To(() => value, x => value = x, 100, duration).OnUpdate(() =>
            {
                Drape.SetBlendShapeWeight(0, value);
            });
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.拉窗帘2);
        }

        public void CloseDrape()
        {
            if (drapeTweener != null)
            {
                drapeTweener.Kill(false);
            }
            float value = Drape.GetBlendShapeWeight(0);
            // Closing from 100 takes 100 * 0.01 * 0.5 = 0.5 s after a 0.5 s delay; from 0 it takes
            // 0 s.
            float duration = value * 0.01f * drapePullTime;
            drapeTweener = DOTween.To(() => value, x => value = x, 0, duration).SetDelay(0.5f).OnUpdate(() =>
            {
                Drape.SetBlendShapeWeight(0, value);
            });
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.拉窗帘1);
        }

        public override void OnCharacterPickUp(PartyCharacter character)
        {
            base.OnCharacterPickUp(character);
            StopCoroutine(characterPlayCoroutine);
            OpenDrape();
            if (characterPlayCoroutine != null)
            {
                StopCoroutine(characterPlayCoroutine);
            }
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            // Clears the remembered character and leaves the curtain open with no sequence
            // running.
            lastCharacter = null;
            OpenDrape();
            if (characterPlayCoroutine != null)
            {
                StopCoroutine(characterPlayCoroutine);
            }
        }
    }
}

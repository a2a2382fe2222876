/*
 * Runs one gift box with a hammer. HitAndOpenBox brings a character in, the hammer strikes, and
 * the box either yields a random gift that flies to the character or, one time in five, a spoof
 * (ghost or spring devil, equally likely). The cheer callback reports true for a gift and false
 * for a spoof. Clicking the box repeats the strike for the current character, or plays a spoof
 * alone when none is set. isPlaying blocks clicks until CharacterCheerEnd or ResetBox, and
 * openBoxCoroutine tracks whichever sequence is running so it can be stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingGiftItem : MonoBehaviour
    {
        public Animator GiftBoxAnimator;
        public Animator HammerAnimator;
        public GameObject GiftPosition;
        public List<GameObject> Gifts;

        public GameObject Ghost;
        public GameObject SpringDevil;

        public ParticleSystem HitEffect;

        private GameObject gift;
        private bool isPlaying = false;
        private PartyCharacter currentCharacter;
        private Action<PartyCharacter, bool> cheerCallback;
        private Coroutine openBoxCoroutine;
        
        private void Start()
        {
            AnimationStateMachine[] animStateMachines = HammerAnimator.GetBehaviours<AnimationStateMachine>();
            for (int i = 0; i < animStateMachines.Length; i++)
            {
                animStateMachines[i].EnterStateCallback = SetCurrentAnimationState;
                animStateMachines[i].ExitStateCallback = SetExitAnimationState;
            }
            // Clicks are taken from GiftPosition's trigger, not from the box animator's object.
            EventTriggerListener.Get(GiftPosition).onClick = BoxOnClick;
        }

        private void SetCurrentAnimationState(int hashName)
        {
        }
        private void SetExitAnimationState(int hashName)
        {
            // Leaving the strike state hides the hammer, so it is visible only while swinging.
            if (hashName == Animator.StringToHash("Base Layer.锤"))
            {
                HammerAnimator.gameObject.SetActive(false);
            }
        }

        private void Update()
        {
            
        }

        private void BoxOnClick(GameObject target)
        {
            // Ignored while a sequence runs or its character is still reacting.
            if (!isPlaying)
            {
                if (currentCharacter != null)
                {
                    HitAndOpenBox(currentCharacter, cheerCallback);
                }
                else
                {
                    // With no character, the spoof plays alone and resets the box itself when it
                    // finishes.
                    ShowSpoof(null, null);
                }
            }
        }

        public void HitAndOpenBox(PartyCharacter character, Action<PartyCharacter, bool> cheer, bool isFromUI = false)
        {
            // A running sequence is cut off and the box reset first, so a new character never
            // inherits a half-open box or a leftover gift.
            if (openBoxCoroutine != null)
            {
                StopCoroutine(openBoxCoroutine);
                openBoxCoroutine = null;
                ResetBox();
            }
            isPlaying = true;
            currentCharacter = character;
            cheerCallback = cheer;
            ((HalloweenPartyCharacter)character).PlayHitGift();
            openBoxCoroutine = StartCoroutine(OpenBox(character, cheer, isFromUI));
        }

        private IEnumerator OpenBox(PartyCharacter character, Action<PartyCharacter, bool> cheer, bool isFromUI)
        {
            // Placement from the UI skips the quarter-second wait and starts the hammer at once.
            if (!isFromUI)
            {
                yield return new WaitForSeconds(0.25f);
            }
            HammerAnimator.gameObject.SetActive(true);
            // The trigger name is the character type's enum name, so the animator needs one
            // trigger per type alongside Play.
            HammerAnimator.SetTrigger(character.CharacterType.ToString());
            HammerAnimator.SetTrigger("Play");
            yield return new WaitForSeconds(1f);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.锤击礼物盒);
            HitEffect.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            // Integer Range(0, 5) yields 0 to 4, so a spoof comes one time in five.
            if (UnityEngine.Random.Range(0, 5) == 0)
            {
                ShowSpoof(character, cheer);
                HitEffect.gameObject.SetActive(false);
            }
            else
            {
                GiftBoxAnimator.SetBool("Open", true);
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼物盒打开);
                // Each entry of Gifts has an equal chance; the list must not be empty.
                GameObject _randomGift = Gifts[UnityEngine.Random.Range(0, Gifts.Count)];
                gift = Utility.InstantiateGO(_randomGift, GiftPosition.transform);
                yield return new WaitForSeconds(1f);
                HitEffect.gameObject.SetActive(false);
                // openBoxCoroutine now points at ShowGift, so ResetBox can still stop the second
                // half.
                openBoxCoroutine = StartCoroutine(ShowGift(character, cheer));
            }
        }

        private IEnumerator ShowGift(PartyCharacter character, Action<PartyCharacter, bool> cheer)
        {
            // The gift rises one unit, then heads to where the character stands at this moment
            // over 1.5 s, but it is removed after 0.8 s, before the path ends.
            Vector3[] _path = new Vector3[3];
            _path[0] = gift.transform.position;
            _path[1] = gift.transform.position + Vector3.up * 1;
            _path[2] = character.transform.position;
            gift.transform.DOPath(_path, 1.5f, PathType.Linear, PathMode.Full3D);
            yield return new WaitForSeconds(0.8f);
            gift.transform.DOKill();
            Destroy(gift);
            HammerAnimator.gameObject.SetActive(false);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼物盒关闭);
            GiftBoxAnimator.SetBool("Open", false);
            // isPlaying stays true here; it is cleared when the character's reaction ends through
            // CharacterCheerEnd.
            if (cheer != null)
            {
                cheer(character, true);
            }
        }

        public void ShowSpoof(PartyCharacter character, Action<PartyCharacter, bool> cheer)
        {
            isPlaying = true;
            // Integer Range(0, 2) yields 0 or 1, so each spoof has an even chance.
            if (UnityEngine.Random.Range(0, 2) < 1)
            {
                openBoxCoroutine = StartCoroutine(PlayGhost(character, cheer));
            }
            else
            {
                openBoxCoroutine = StartCoroutine(PlaySpringDevil(character, cheer));
            }
        }

        private IEnumerator PlayGhost(PartyCharacter character, Action<PartyCharacter, bool> cheer)
        {
            GiftBoxAnimator.SetBool("Open", true);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼物盒打开);
            yield return new WaitForSeconds(1f);
            gift = Utility.InstantiateGO(Ghost, GiftPosition.transform);
            gift.transform.localScale = Vector3.one * 3;
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.幽灵出现);
            // The character is told straight away, with false meaning scared; without a character
            // the hammer is left as it is.
            if (character != null)
            {
                HammerAnimator.gameObject.SetActive(false);
                if (cheer != null)
                {
                    cheer(character, false);
                }
            }
            yield return new WaitForSeconds(2.4f);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼物盒关闭);
            // With no character nobody will call CharacterCheerEnd, so the box resets itself,
            // which also clears isPlaying and destroys the spoof.
            if (character == null)
            {
                ResetBox();
                yield break;
            }
            // With a character, the spoof is removed and the lid closed while isPlaying waits for
            // CharacterCheerEnd.
            Destroy(gift);
            GiftBoxAnimator.SetBool("Open", false);
        }

        private IEnumerator PlaySpringDevil(PartyCharacter character, Action<PartyCharacter, bool> cheer)
        {
            GiftBoxAnimator.SetBool("Open", true);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼物盒打开);
            yield return new WaitForSeconds(1f);
            gift = Utility.InstantiateGO(SpringDevil, GiftPosition.transform);
            gift.transform.localScale = Vector3.one * 3;
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.弹簧人);
            if (character != null)
            {
                HammerAnimator.gameObject.SetActive(false);
                if (cheer != null)
                {
                    cheer(character, false);
                }
            }
            // Same flow as PlayGhost, with a 1.8 s display instead of 2.4 s.
            yield return new WaitForSeconds(1.8f);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼物盒关闭);
            if (character == null)
            {
                ResetBox();
                yield break;
            }
            Destroy(gift);
            GiftBoxAnimator.SetBool("Open", false);
        }

        /// <summary>
        /// Returns the box to idle from any stage: stops the sequence, forgets the character and
        /// callback, closes the lid, hides the hammer and removes any gift or spoof. Used before a
        /// new strike and when a character leaves the building.
        /// </summary>
        public void ResetBox()
        {
            if (openBoxCoroutine != null)
            {
                StopCoroutine(openBoxCoroutine);
                openBoxCoroutine = null;
            }
            isPlaying = false;
            currentCharacter = null;
            cheerCallback = null;
            GiftBoxAnimator.SetBool("Open", false);
            HammerAnimator.gameObject.SetActive(false);
            if (gift != null)
            {
                Destroy(gift);
            }
        }
        /// <summary>
        /// Only clears isPlaying; the character and callback are kept, so a later click re-runs the
        /// strike for the same character.
        /// </summary>
        public void CharacterCheerEnd()
        {
            isPlaying = false;
        }
    }
}

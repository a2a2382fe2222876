/*
 * Drives one party location on the main-scene map, showing either a locked tree or the unlocked
 * building with its character and decorations. Init must be called first: it stores the click and
 * unlock callbacks and then applies the state read from PlayerStorageData.UnloekedParty. A party
 * whose key is missing is locked. A key stored with false is drawn locked but fires the unlock
 * callback, so the caller can then run UnlockPlace. UnlockPlace plays sounds, records the unlock
 * and swaps the visuals in a timed coroutine.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MainScene
{

    public class MainScenePartyPlace : MonoBehaviour
    {
        public PartyTypeEnum PartyType;

        public MainSceneCarPath SupermarketPath;

        public MainSceneCarPath ReturnPath;

        public GameObject PartyBuilding;

        public GameObject PartyLockTree;

        public List<GameObject> PartyDecorativeItems;

        public MainSceneCharacter SceneCharacter;

        public ParticleSystem UnlockEffect;

        public ParticleSystem GuideClickEffect;

        #region private varietyss

        private Action<MainScenePartyPlace> clickCallback;

        private Action<MainScenePartyPlace> unlockCallback;

        private Vector3 treeOriginalScale;

        #endregion

        /// <summary>
        /// Locked only means the key is absent; the stored bool is not read here, so a key holding
        /// false still counts as not locked.
        /// </summary>
        public bool IsLock { get { return !PlayerStorageData.UnloekedParty.ContainsKey(PartyType); } }

        void Start()
        {
            EventTriggerListener.Get(this.gameObject).onClick = PlaceOnClick;

            // The tree's starting scale is kept so that every click shake can restart from the
            // same base.
            treeOriginalScale = PartyLockTree.transform.localScale;
        }

        void Update()
        {
        }

        #region  方法定义

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="click"></param>
        /// <param name="unlock"></param>
        public void Init(Action<MainScenePartyPlace> click, Action<MainScenePartyPlace> unlock)
        {
            clickCallback = click;
            unlockCallback = unlock;
            // Applying the state here may invoke the unlock callback at once, which is why both
            // callbacks are stored before this call.
            SetLockState(IsLock);
        }

        #endregion

        #region 监听

        /// <summary>
        /// 点击
        /// </summary>
        /// <param name="target"></param>
        private void PlaceOnClick(GameObject target = null)
        {
            if (clickCallback != null)
                clickCallback(this);

            if(IsLock)
            {
                // Resetting the scale before shaking makes a new shake start from the original
                // scale even if an earlier shake is still running.
                PartyLockTree.transform.localScale = treeOriginalScale;
                PartyLockTree.transform.DOShakeScale(0.5f, 3, 8);
            }
        }

        #endregion

        #region public 区域

        /// <summary>
        /// 设置地点状态
        /// </summary>
        /// <param name="isLock"></param>
        public void SetLockState(bool isLock)
        {
            // Three cases are handled. Locked shows the tree. Unlocked with a stored true shows
            // the building, character and decorations. Unlocked with a stored false falls to the
            // else branch. When called with IsLock, the indexer is reached only for a key that
            // exists.
            if(isLock || (!isLock && PlayerStorageData.UnloekedParty[PartyType]))
            {
                PartyBuilding.SetActive(!isLock);
                PartyLockTree.SetActive(isLock);
                SceneCharacter.gameObject.SetActive(!isLock);
                for (int i = 0; i < PartyDecorativeItems.Count; i++)
                {
                    PartyDecorativeItems[i].SetActive(!isLock);
                }
            }
            else
            {
                // A key stored as false is still drawn as locked, and then the unlock callback is
                // told so that the caller can play the unlock.
                PartyBuilding.SetActive(false);
                PartyLockTree.SetActive(true);
                SceneCharacter.gameObject.SetActive(false);
                for (int i = 0; i < PartyDecorativeItems.Count; i++)
                {
                    PartyDecorativeItems[i].SetActive(false);
                }

                if (unlockCallback != null)
                    unlockCallback(this);
            }
        }

        public void ShakePartyBuilding()
        {
            PartyBuilding.transform.DOShakeScale(0.5f, 3, 8);
        }

        /// <summary>
        /// Triggers the character's click reaction and the party's happy sound; the returned wait
        /// time is always 0.
        /// </summary>
        public float CharacterPlayCheer()
        {
            SceneCharacter.ClickCharacter();
            PlayCharacterHappySound();

            return 0f;
        }

        public void CharacterPlayDrive()
        {
            SceneCharacter.DriveCar();
        }

        public void CharacterStopDrive()
        {
            SceneCharacter.StropDriveCar();
        }

        /// <summary>
        /// Plays the party's guide line, records the unlock through
        /// PlayerStorageData.ShowUnlockParty and starts the visual swap; the return value is how
        /// long a caller should wait. For example, a guide sound reporting 3 seconds returns 3.5,
        /// while a type with no case, or 万圣节派对 with language "ja", returns 0.5.
        /// </summary>
        public float UnlockPlace()
        {
            var time = 0f;
            switch(PartyType)
            {
                case PartyTypeEnum.沙滩派对:
                    time = SoundPlayManager.PlayGuideSound(PartyGuideSounds.欢迎来到派对小镇我们一起去开派对吧);
                    break;
                case PartyTypeEnum.万圣节派对:
                    if (!BabySystem.GetLanguage().Equals("ja"))
                        time =SoundPlayManager.PlayGuideSound(PartyGuideSounds.来参加万圣节派对吧可好玩了);
                    break;
            }

            // 玩家派对解锁
            PlayerStorageData.ShowUnlockParty(PartyType);

            StartCoroutine(UnlockPlaceEffect());

            return time + 0.5f;
        }

        #endregion

        /// <summary>
        /// At 0 s the unlock sound and particles start. At 0.5 s the tree is replaced by the
        /// building, character and decorations, and the character cheers. At 1 s the particles stop
        /// emitting, and at 1.5 s their object is hidden.
        /// </summary>
        private IEnumerator UnlockPlaceEffect()
        {
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.解锁派对);
            UnlockEffect.gameObject.SetActive(true);
            UnlockEffect.Play();
            yield return new WaitForSeconds(0.5f);

            PartyBuilding.SetActive(true);
            PartyLockTree.SetActive(false);
            SceneCharacter.gameObject.SetActive(true);
            for (int i = 0; i < PartyDecorativeItems.Count; i++)
            {
                PartyDecorativeItems[i].SetActive(true);
            }

            SceneCharacter.PlayHappy();
            PlayCharacterHappySound();

            yield return new WaitForSeconds(0.5f);
            UnlockEffect.Stop();
            yield return new WaitForSeconds(0.5f);
            UnlockEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only 沙滩派对 and 万圣节派对 have a happy sound; any other type plays nothing.
        /// </summary>
        private void PlayCharacterHappySound()
        {
            switch(PartyType)
            {
                case PartyTypeEnum.沙滩派对:
                    {
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇欢迎);
                    }
                    break;
                case PartyTypeEnum.万圣节派对:
                    {
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子欢迎);
                    }
                    break;
            }
        }

        public void ShowGuideEffect()
        {
            // The guide effect is optional, so both showing and hiding do nothing when it is not
            // assigned.
            if (GuideClickEffect != null)
            {
                GuideClickEffect.gameObject.SetActive(true);
                GuideClickEffect.Play();
            }
        }

        public void HideGuideEffect()
        {
            if (GuideClickEffect != null)
            {
                GuideClickEffect.gameObject.SetActive(false);
            }
        }
    }
}

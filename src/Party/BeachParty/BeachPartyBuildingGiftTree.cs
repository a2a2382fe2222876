/*
 * Runs a gift tree where one character at a time strikes a box three times to win a random gift.
 * Placing a character sets its per-type play spot, shows that type's stick after an optional
 * delay, and starts a click reminder once. Clicks on BoxTrigger pulse ClickHit for a frame and
 * count a hit through OnBoxHit. The third hit starts GetGift, which breaks and hides the box,
 * shows a random gift travelling to the character, plays a happy animation and moves the character
 * out. When a character leaves, the sticks are hidden, the box is restored and the gift and stick
 * coroutines are stopped. hitCount, the coroutine handles and the box's active state are shared
 * across these steps.
 */
using System.Collections;
using System.Collections.Generic;
using PartyAudioEnum;
using PartyGuideAudioEnum;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingGiftTree : PartyBuildingItem
    {
        /// <summary>
        /// 棒子
        /// </summary>
        public List<BeachPartyBuildingGiftTreeStick> Sticks;

        /// <summary>
        /// 礼物盒
        /// </summary>
        public List<GameObject> GiftBox;

        /// <summary>
        /// 礼物盒碰撞体
        /// </summary>
        public ColliderTrigger BoxTrigger;

        /// <summary>
        /// 点击敲击碰撞体
        /// </summary>
        public DynamicBoneCollider ClickHit;

        /// <summary>
        /// 当前击打次数
        /// </summary>
        private int hitCount;

        /// <summary>
        /// 可能得到的礼物
        /// </summary>
        public List<GameObject> GiftList;

        /// <summary>
        /// 礼物出现位置
        /// </summary>
        public Transform GiftPosition;

        /// <summary>
        /// 奇奇位置
        /// </summary>
        public Transform QiqiPosition;

        /// <summary>
        /// 妙妙位置
        /// </summary>
        public Transform MiaomiaoPosition;

        /// <summary>
        /// 兔子位置
        /// </summary>
        public Transform TuziPosition;

        /// <summary>
        /// 长颈鹿位置
        /// </summary>
        public Transform ChangjingluPosition;

        /// <summary>
        /// 蜂猴位置
        /// </summary>
        public Transform FenghouPosition;

        /// <summary>
        /// 狐狸位置
        /// </summary>
        public Transform HuliPosition;

        /// <summary>
        /// 点击时特效
        /// </summary>
        public ParticleSystem HitBoxEffect;

        /// <summary>
        /// 角色离开位置
        /// </summary>
        public Transform ExitPosition;

        /// <summary>
        /// 礼物盒出现特效
        /// </summary>
        public ParticleSystem ShowBoxEffect;

        /// <summary>
        /// 礼物盒破碎特效
        /// </summary>
        public ParticleSystem BreakEffect;

        /// <summary>
        /// 第一次获得礼物协程
        /// </summary>
        private Coroutine getGiftCoroutine;

        /// <summary>
        /// 当前敲击的棒子
        /// </summary>
        private BeachPartyBuildingGiftTreeStick currentStick;

        /// <summary>
        /// 敲击礼盒协程
        /// </summary>
        private Coroutine hitBoxEffectCoroutine;

        /// <summary>
        /// 上一个角色
        /// </summary>
        private PartyCharacter lastCharacter;


        protected override void Start()
        {
            base.Start();

            EventTriggerListener.Get(BoxTrigger.gameObject).onClick = GiftBoxOnClick;

            for (int i = 0; i < Sticks.Count; i++)
            {
                Sticks[i].HideStick();
            }

            ClickHit.enabled = false;

        }

        protected override void Update()
        {
            base.Update();
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform _playPosTransform = base.PutCharacterToBuilding(character, isFromUI);

            if (_playPosTransform != null)
            {
                // The counter restarts for each placed character, so every gift needs three new
                // hits.
                hitCount = 0;
                ((BeachPartyCharacter)character).PlayGiftBox();

                // Kept so OnCharacterOutBuilding can stop a stick that has not appeared yet.
                stickCoroutine = StartCoroutine(DelayPlayStick(character, isFromUI));

                // Overwrites slot 0 of PlayPosition with the spot for this character type. A type
                // not listed keeps whatever slot 0 already held.
                switch (character.CharacterType)
                {
                    case CharactersEnum.奇奇:
                        PlayPosition[0] = QiqiPosition;
                        break;
                    case CharactersEnum.妙妙:
                        PlayPosition[0] = MiaomiaoPosition;
                        break;
                    case CharactersEnum.兔子:
                        PlayPosition[0] = TuziPosition;
                        break;
                    case CharactersEnum.狐狸:
                        PlayPosition[0] = HuliPosition;
                        break;
                    case CharactersEnum.蜂猴:
                        PlayPosition[0] = FenghouPosition;
                        break;
                    case CharactersEnum.长颈鹿:
                        PlayPosition[0] = ChangjingluPosition; break;
                }

                if (lastCharacter != character && lastCharacter!=null)
                {
                    lastCharacter.PutCharacterToTerrain();
                    lastCharacter = character;
                }

                // The click reminder starts only on the first placement, because hasPlayGuideSound
                // is never cleared in this class.
                if (!hasPlayGuideSound)
                {
                    hasPlayGuideSound = true;
                    GuideToClickBox();
                }

                // The layer is Default while the character plays and goes back to Player when it
                // leaves or after the gift.
                Utility.ChangeLayer(character.gameObject, LayersName.Default);

            }

            return _playPosTransform;
        }

        IEnumerator DelayPlayStick(PartyCharacter character, bool isFromUI)
        {
            // A placement from the UI shows the stick at once; any other placement waits 0.25 s.
            if (!isFromUI)
            {
                yield return new WaitForSeconds(0.25f);
            }
            // Find takes the first stick whose CharacterType matches, so Sticks needs an entry for
            // every type that can be placed.
            currentStick = Sticks.Find(x => x.CharacterType == character.CharacterType);
            currentStick.ShowStick();
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            // Sticks are hidden and the box restored before the base call. ShowGiftBox acts only
            // if the box was hidden, for example when GetGift was interrupted after breaking it.
            for (int i = 0; i < Sticks.Count; i++)
            {
                Sticks[i].HideStick();
            }


            ShowGiftBox();
            base.OnCharacterOutBuilding(character);
            if (getGiftCoroutine != null)
            {
                StopCoroutine(getGiftCoroutine);
            }

            if (stickCoroutine != null)
            {
                StopCoroutine(stickCoroutine);
            }

            Utility.ChangeLayer(character.gameObject, LayersName.Player);

            ((BeachPartyCharacter)character).ResetGiftBox();
        }

        /// <summary>
        /// 礼物盒点击时
        /// </summary>
        void GiftBoxOnClick(GameObject target)
        {
            // ClickHit is enabled for a single frame, and the hit is then counted directly through
            // OnBoxHit with a null collider.
            StartCoroutine(ClickEffect());
            OnBoxHit(null);
            Singleton<PartyUIManager>.Instance.CloseCharacterSelectUI();
        }

        /// <summary>
        /// 礼盒被击打
        /// </summary>
        void OnBoxHit(Collider other)
        {
            // Hits count only while someone is in the building and the box is showing. GiftBox[0]
            // stands for the whole set.
            if (characterInBuilding.Count > 0 && GiftBox[0].activeSelf)
            {
                hitCount++;
                // Exact match: hits 1 and 2 only play feedback, and the third starts GetGift. A
                // fourth hit before the box hides pushes the count past 3 and starts nothing.
                if (hitCount == 3)
                {
                    getGiftCoroutine = StartCoroutine(GetGift());
                }

                // Restarting the effect coroutine keeps the hit effect visible for a full second
                // after the latest hit.
                if (hitBoxEffectCoroutine != null)
                {
                    StopCoroutine(hitBoxEffectCoroutine);
                }
                hitBoxEffectCoroutine = StartCoroutine(ShowHitBoxEffect());

                SoundPlayManager.PlayEffectSound(PartyEffectSounds.棍打礼物盒);
                // Only hits that come from a click have a null collider, and only those stop the
                // repeating reminder.
                if (other == null)
                {
                    CancelInvoke("GuideToClickBox");
                }
            }
        }

        //处理引导的语音
        private bool hasPlayGuideSound;
        private Coroutine stickCoroutine;

        private void GuideToClickBox()
        {
            SoundPlayManager.PlayGuideSound(PartyGuideSounds.点一点树上的盒子会有惊喜哦);
            // Schedules itself again, repeating every 8 seconds until a click or AllPlayerMoveOut
            // cancels it.
            Invoke("GuideToClickBox", 8);
        }

        /// <summary>
        /// 收到礼物
        /// </summary>
        /// <returns></returns>
        IEnumerator GetGift()
        {
            // Timeline: break sound, then 0.5 s; sticks and box hidden and break effect played,
            // then 1 s; a random gift shown moving from the box to the first character, then 2 s;
            // effect off and happy animation for the time it returns; finally the character moves
            // to ExitPosition and the box reappears. Total time is 3.5 s plus the animation time.
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼物盒破碎);
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < Sticks.Count; i++)
            {
                Sticks[i].HideStick();
            }
            ((BeachPartyCharacter)characterList[0]).StopPlay();
            ((BeachPartyCharacter)characterList[0]).ResetGiftBox();
            HideGiftBox();
            BreakEffect.gameObject.SetActive(true);
            BreakEffect.Play();
            yield return new WaitForSeconds(1);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.礼物出现);
            // Random.Range with int arguments excludes the upper bound, so every index from 0 to
            // Count-1 can be chosen.
            GameObject _randomGift = GiftList[Random.Range(0, GiftList.Count)];
            Singleton<PartyUIManager>.Instance.ShowGiftItem(_randomGift, BoxTrigger.transform.position, characterList[0].transform.position);

            yield return new WaitForSeconds(2);
            BreakEffect.gameObject.SetActive(false);
            float _delayTime = ((BeachPartyCharacter)characterList[0]).PlayHappy();
            yield return new WaitForSeconds(_delayTime);
            Utility.ChangeLayer(characterList[0].gameObject, LayersName.Player);
            characterList[0].transform.position = ExitPosition.position;
            characterList[0].StopPlay();
            ShowGiftBox();
        }

        IEnumerator ClickEffect()
        {
            // Enabled for one frame only, because yield return null resumes on the next frame.
            ClickHit.enabled = true;
            yield return null;
            ClickHit.enabled = false;
        }

        /// <summary>
        /// 显示礼物盒
        /// </summary>
        void ShowGiftBox()
        {
            if (!GiftBox[0].activeSelf)
            {
                for (int i = 0; i < GiftBox.Count; i++)
                {
                    GiftBox[i].SetActive(true);
                }

                ShowBoxEffect.gameObject.SetActive(true);
                ShowBoxEffect.Play();
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.敲礼盒刷新);
            }
        }

        /// <summary>
        /// 隐藏礼物盒
        /// </summary>
        void HideGiftBox()
        {
            for (int i = 0; i < GiftBox.Count; i++)
            {
                GiftBox[i].SetActive(false);
            }
        }

        IEnumerator ShowHitBoxEffect()
        {
            HitBoxEffect.gameObject.SetActive(true);
            HitBoxEffect.Play();
            yield return new WaitForSeconds(1);
            HitBoxEffect.gameObject.SetActive(false);
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            // When the building empties, the previous-character reference is cleared and the click
            // reminder stops.
            lastCharacter = null;
            CancelInvoke("GuideToClickBox");
        }
    }
}

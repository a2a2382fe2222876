/*
 * Runs a timed toilet visit behind a curtain for each placed character. Placement plays the toilet
 * animation, closes the curtain and starts CharacterGoToToiletProgress, which flushes, reopens the
 * curtain and sends the character to ExitPosition. The curtain is blend shape 0 of Drape, tweened
 * toward 100 to open and toward 0 to close. drapeTweener is shared, so a new pull replaces the old
 * one. Picking the character up or emptying the building stops the sequence and opens the curtain.
 */
using System.Collections;
using DG.Tweening;
using PartyAudioEnum;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingToilet : PartyBuildingItem
    {
        public SkinnedMeshRenderer Drape;

        public Transform ExitPosition;

        public Transform ChangjingluPosition;

        /// <summary>
        /// 协程
        /// </summary>
        private Coroutine characterPlayCoroutine;

        /// <summary>
        /// 上一个角色
        /// </summary>
        private PartyCharacter lastCharacter;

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
            Transform _playPosTransform = base.PutCharacterToBuilding(character, isFromUI);

            if (_playPosTransform != null)
            {
                ((BeachPartyCharacter)character).PlayToilet();
                // The earlier sequence is stopped, so only the most recently placed character runs
                // through it.
                if (characterPlayCoroutine != null)
                {
                    StopCoroutine(characterPlayCoroutine);
                }
                characterPlayCoroutine = StartCoroutine(CharacterGoToToiletProgress(character));
                CloseDrape();


                if (lastCharacter != character && lastCharacter != null)
                {
                    lastCharacter.PutCharacterToTerrain(true);
                    lastCharacter = character;
                }
                // CharactersEnum.長颈鹿 loses its hat and is moved to its own spot;
                // OnCharacterOutBuilding shows the hat again.
                if (character.CharacterType == CharactersEnum.长颈鹿)
                {
                    character.HatParent.gameObject.SetActive(false);
                    character.transform.position = ChangjingluPosition.position;
                }
            }

            return _playPosTransform;
        }

        /// <summary>
        /// 角色进厕所流程
        /// </summary>
        /// <returns></returns>
        IEnumerator CharacterGoToToiletProgress(PartyCharacter character)
        {
            // Timeline: after 2 s, the flush sound plays and a shake starts 0.5 s later; after 2.5
            // s more, the curtain opens and play stops; 0.1 s later the character moves to
            // ExitPosition.
            yield return new WaitForSeconds(2);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.冲马桶);
            BuildingObject.transform.DOShakeScale(0.5f, 0.3f, 8).SetDelay(0.5f);
            yield return new WaitForSeconds(2.5f);
            OpenDrape();

            character.StopPlay();
            yield return new WaitForSeconds(0.1f);
            character.transform.position = ExitPosition.position;
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            base.OnCharacterOutBuilding(character);
            if (character.CharacterType == CharactersEnum.长颈鹿)
            {
                character.HatParent.gameObject.SetActive(true);
            }
        }

        public void OpenDrape()
        {
            // Any running curtain tween is killed first, so opening and closing never run at the
            // same time.
            if (drapeTweener != null)  drapeTweener.Kill();
            float _blendShape = Drape.GetBlendShapeWeight(0);
            // Duration scales with the distance left, at drapePullTime per 100 weight. From 40 to
            // 100 takes 60 * 0.01 * 0.5 = 0.3 s; from 100 it takes 0.
            float time = (100 - _blendShape) * 0.01f * drapePullTime;
            // DOTween animates a local copy of the weight, and OnUpdate writes it to blend shape 0
            // each frame.
            drapeTweener = DOTween.To(() => _blendShape, x => _blendShape = x, 100, time).OnUpdate(() => Drape.SetBlendShapeWeight(0, _blendShape));
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.拉窗帘2);
        }

        /// <summary>
        /// 关闭窗帘
        /// </summary>
        public void CloseDrape()
        {
            if (drapeTweener != null)  drapeTweener.Kill();
            float _blendShape = Drape.GetBlendShapeWeight(0);
            // Closing goes to 0 after a 0.5 s delay. From weight 40 it takes 40 * 0.01 * 0.5 = 0.2
            // s.
            float time = _blendShape * 0.01f * drapePullTime;
            drapeTweener = DOTween.To(() => _blendShape, x => _blendShape = x, 0, time).OnUpdate(() => Drape.SetBlendShapeWeight(0, _blendShape)).SetDelay(0.5f);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.拉窗帘1);
        }

        public override void OnCharacterPickUp(PartyCharacter character)
        {
            base.OnCharacterPickUp(character);
            // Picking the character up aborts the sequence and opens the curtain at once.
            if (characterPlayCoroutine != null)
            {
                StopCoroutine(characterPlayCoroutine);
            }
            OpenDrape();
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            lastCharacter = null;
            if (characterPlayCoroutine != null)
            {
                StopCoroutine(characterPlayCoroutine);
            }
            OpenDrape();
        }

        /// <summary>
        /// 窗帘拉动
        /// </summary>
        DG.Tweening.Tweener drapeTweener; 
        /// <summary>
        /// Seconds for a full curtain pull from 0 to 100.
        /// </summary>
        float drapePullTime = 0.5f;


    }
}

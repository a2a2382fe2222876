/*
 * Runs one dance round. Characters are added into fixed stage slots up to three, then StartDance
 * picks an unplayed song for the current scene and starts three coroutines on the same clock: one
 * shows note buttons, one moves the camera, and one ends the round after the song length. Misses
 * reported by the UI make every character play its miss clip. The end routine rewards hearts,
 * saves the count and returns to selection after six seconds. Pausing freezes the global
 * Time.timeScale together with the song, and OnDestroy always resumes so the frozen scale does not
 * outlive this object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using System.Collections;
using SavingData;

namespace Party.Dance
{
    /// <summary>
    /// 派對跳舞遊戲類別
    /// </summary>
    public class PartyDanceGameManager : Singleton<PartyDanceGameManager>
    {
        /// <summary>
        /// 歌單
        /// </summary>
        public List<PartyDanceSongData> SongList;

        /// <summary>
        /// 跳舞遊戲UI管理器
        /// </summary>
        public PartyDanceUIManager UIManager;

        /// <summary>
        /// 攝影機管理器
        /// </summary>
        public PartyDanceCamera DanceCamera;

        /// <summary>
        /// 角色Prefab
        /// </summary>
        public List<PartyDanceCharacter> Characters;

        /// <summary>
        /// 角色動畫Hash
        /// </summary>
        public PartyDanceCharacterAnimatorHash AnimHash;

        /// <summary>
        /// 角色位置
        /// </summary>
        public List<GameObject> Positions;

        /// <summary>
        /// 特效Prefab
        /// </summary>
        public PartyDanceEffect[] DanceEffectPrefab;

        /// <summary>
        /// 舞台後面特效
        /// </summary>
        public ParticleSystem[] DancePositionEffects;

        /// <summary>
        /// 舞台前面特效
        /// </summary>
        public ParticleSystem[] DanceStageEffects;

        /// <summary>
        /// 實體化後角色列表
        /// </summary>
        private List<PartyDanceCharacter> createdCharacters;

        /// <summary>
        /// 音效播放器
        /// </summary>
        private AudioSource soundSource;

        /// <summary>
        /// 目前歌曲持續Coroutine
        /// </summary>
        private Coroutine songCoroutine;

        /// <summary>
        /// 攝影機持續Coroutine
        /// </summary>
        private Coroutine cameraCoroutine;

        /// <summary>
        /// 結束Coroutine
        /// </summary>
        private Coroutine timeCoroutine;

        /// <summary>
        /// 暫停Coroutine
        /// </summary>
        private Coroutine pauseCoroutine;

        /// <summary>
        /// 最大角色數量
        /// </summary>
        private int maxCharacter = 3;

        /// <summary>
        /// Valid only after the first AddCharacter call, which creates the list.
        /// </summary>
        public int CurrentCharacterCount
        {
            get
            {
                return createdCharacters.Count;
            }
        }

        void Start()
        {
            // Adds a fully 2D AudioSource (spatialBlend 0) only once, so song volume does not
            // depend on camera distance.
            if (soundSource == null)
            {
                soundSource = gameObject.AddComponent<AudioSource>();
                soundSource.spatialBlend = 0;
            }
            // The UI drives the game through these callbacks: a missed note calls OnMiss, the
            // start button calls StartDance, and the end of the show effect calls
            // CharacterShowEffect.
            UIManager.SetMissingAction(OnMiss);
            UIManager.SetStartAction(StartDance);
            UIManager.SetShowEffectEndAction(CharacterShowEffect);
            SoundPlayManager.PlayBackgroundSound();

            // If the previous round earned zero hearts, the three guide flags are cleared so the
            // click, drag and circle-drag guides run again.
            if (PlayerStorageData.LastDanceHeartNumber == 0)
            {
                PlayerStorageData.HasGuideDanceClick = false;
                PlayerStorageData.HasGuideDanceDrag = false;
                PlayerStorageData.HasGuideDanceCircleDrag = false;
            }
        }

        void Update()
        {

        }

        /// <summary>
        /// 角色展示特效
        /// </summary>
        public void CharacterShowEffect()
        {
            //顯示特效
            PartyDanceEffect _effect = Array.Find(DanceEffectPrefab, x => x.EffectType == CommonData.CurrentDanceEffect);
            // Only the first character gets the effect here, which is why CreateEffect later skips
            // index 0.
            createdCharacters[0].CreateEffect(_effect);
            createdCharacters[0].PlayShow();
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.手部展示);
            // The shared hand sound always plays. A second, character-specific sound follows for
            // the six listed types, and nothing follows for any other type.
            switch (createdCharacters[0].CharacterType)
            {
                case CharactersEnum.奇奇:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇手部);
                    break;
                case CharactersEnum.妙妙:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.妙妙手部);
                    break;
                case CharactersEnum.兔子:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子手部);
                    break;
                case CharactersEnum.狐狸:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.狐狸手部);
                    break;
                case CharactersEnum.蜂猴:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.蜂猴手部);
                    break;
                case CharactersEnum.长颈鹿:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.长颈鹿手部);
                    break;
            }
        }

        ///<summary>
        ///開始跳舞
        ///</summary>
        public void StartDance()
        {
            // Played song indices are kept per scene name, so each scene cycles through its own
            // song list.
            if (!CommonData.PartyDancePlayedSound.ContainsKey(SceneManager.GetActiveScene().name))
            {
                CommonData.PartyDancePlayedSound[SceneManager.GetActiveScene().name] = new List<int>();
            }
            List<int> _songIndexList = new List<int>();
            for (int counter = 0; counter < SongList.Count; counter++)
            {
                _songIndexList.Add(counter);
            }
            // Picks from every index of SongList, passing the indices already played in this
            // scene.
            int _songIndex = Utility.Range(_songIndexList, CommonData.PartyDancePlayedSound[SceneManager.GetActiveScene().name]);
            CommonData.PartyDancePlayedSound[SceneManager.GetActiveScene().name].Add(_songIndex);

            // Once every song has been played the list is cleared: with three songs, the third
            // StartDance resets it and the fourth may pick any song.
            if(CommonData.PartyDancePlayedSound[SceneManager.GetActiveScene().name].Count >= SongList.Count)
            {
                CommonData.PartyDancePlayedSound[SceneManager.GetActiveScene().name] = new List<int>();
            }

            PartyDanceSongData _songData = SongList[_songIndex];

            //計時掉按鈕，所有角色播放跳舞動畫
            songCoroutine = StartCoroutine(SongProgress(_songData));
            cameraCoroutine = StartCoroutine(CameraProgress(_songData));
            // The round ends after the clip length in scaled time, which stops during a pause just
            // as the song does.
            timeCoroutine = StartCoroutine(DanceEnd(_songData.GetSong().length));
            for (int counter = 0; counter < createdCharacters.Count; counter++)
            {
                createdCharacters[counter].PlayDance();
            }
            //顯示環型血條
            UIManager.StartDance(_songData.SongNodes.Count, CurrentCharacterCount);
            SoundPlayManager.StopBackgroundSound();
            //開始創建特效
            CreateEffect();
            // The front stage effects are switched on only now, when dancing begins.
            for (int counter = 0; counter < DanceStageEffects.Length; counter++)
            {
                DanceStageEffects[counter].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 歌曲進度
        /// </summary>
        /// <returns></returns>
        IEnumerator SongProgress(PartyDanceSongData songData)
        {
            float _startTime = Time.time;
            float _timeOffset = 0;

            soundSource.clip = songData.GetSong();
            soundSource.Play();
            for (int counter = 0; counter < songData.SongNodes.Count; counter++)
            {
                // Each wait is the node's absolute time minus the time already elapsed, so frame
                // lag does not build up: a node at 4.0 s reached at 3.98 s waits only 0.02 s.
                // Time.time is scaled, so a pause freezes it together with the song.
                _timeOffset = Time.time - _startTime;
                _timeOffset = songData.SongNodes[counter].TimeNode - _timeOffset;
                yield return new WaitForSeconds(_timeOffset);
                UIManager.ShowButton(songData.SongNodes[counter]);
            }
        }

        /// <summary>
        /// 攝影機進度
        /// </summary>
        /// <returns></returns>
        IEnumerator CameraProgress(PartyDanceSongData songData)
        {
            float _startTime = Time.time;
            float _timeOffset = 0;
            for (int counter = 0; counter < songData.CameraNodes.Count; counter++)
            {
                _timeOffset = Time.time - _startTime;
                // Uses the same absolute scheduling as SongProgress; each camera node moves and
                // turns the camera over its own SwitchTime.
                _timeOffset = songData.CameraNodes[counter].TimeNode - _timeOffset;
                yield return new WaitForSeconds(_timeOffset);

                DanceCamera.SwitchPosition(songData.CameraNodes[counter].TargetPosition, songData.CameraNodes[counter].SwitchTime);
                DanceCamera.SwitchRotation(songData.CameraNodes[counter].TargetRotation, songData.CameraNodes[counter].SwitchTime);
            }
        }

        ///<summary>
        ///失敗
        ///</summary>
        private void OnMiss()
        {
            // Each character applies its own 0.5 second miss filter, so a burst of misses triggers
            // one clip per character.
            for (int counter = 0; counter < createdCharacters.Count; counter++)
            {
                createdCharacters[counter].PlayMiss();
            }
        }

        /// <summary>
        /// 增加角色
        /// </summary>
        public void AddCharacter(CharactersEnum characterType, CharacterClothesEnum cloth)
        {
            if (createdCharacters == null)
            {
                createdCharacters = new List<PartyDanceCharacter>();
            }
            // The count before adding is the slot index, so the n-th character stands at
            // Positions[n-1].
            int _index = createdCharacters.Count;
            //創建角色
            GameObject _character = Utility.InstantiateGO(Characters.Find(x => x.CharacterType == characterType).gameObject, Positions[_index].transform);
            createdCharacters.Add(_character.GetComponent<PartyDanceCharacter>());
            createdCharacters[_index].Init(AnimHash);
            //換衣服
            PartyPlayerClothItem _cloth = PartyCharacterClothManager.Instance.GetUIClothItem(characterType, cloth);
            createdCharacters[_index].ChangeCloth(_cloth);
            // Shows how many of the three slots remain, for example 1 after the second character.
            UIManager.CharacterSelectUI.SetRemainAddNumber(maxCharacter - createdCharacters.Count);
            // Filling the last slot confirms the selection automatically and stops the slot
            // markers.
            if (createdCharacters.Count == maxCharacter)
            {
                UIManager.ConfirmSelectButtonOnClick(null);
                HideDancePositionEffect();
            }
        }

        ///<summary>
        ///結束舞蹈
        ///</summary>
        ///<param name="songTime"></param>
        private IEnumerator DanceEnd(float songTime)
        {
            yield return new WaitForSeconds(songTime);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.观众喝彩);
            // The UI's heart count is both the reward and the value saved as LastDanceHeartNumber,
            // which Start checks next time.
            int _eachHeartNumber = UIManager.HeartProgress.CurrentGetHeart;
            PlayerStorageData.LastDanceHeartNumber = _eachHeartNumber;
            if (_eachHeartNumber > 0)
            {
                SoundPlayManager.PlayGuideSound(PartyGuideSounds.跳舞真好玩呀爱心送给你);
                for (int counter = 0; counter < createdCharacters.Count; counter++)
                {
                    // Only the first heart-count characters get a heart: with 2 hearts and 3
                    // characters, characters 0 and 1 are rewarded while all three play the end
                    // clip. With 0 hearts, no end clip is triggered.
                    if(counter < _eachHeartNumber)
                    {
                        UIManager.RewardHeart(createdCharacters[counter].transform, 1, 0.5f);
                    }
                    //觸發結束動畫
                    createdCharacters[counter].PlayEnd();
                }
            }
            DataCollection.SendDanceGetHeart(_eachHeartNumber);
            // Waits six scaled seconds for the rewards and end clips before returning to character
            // selection.
            yield return new WaitForSeconds(6);
            //自動結束此遊戲，回到選角
            UIManager.ReturnButtonOnClick(null);
        }

        /// <summary>
        /// 創建特效
        /// </summary>
        public void CreateEffect()
        {
            PartyDanceEffect _effect = Array.Find(DanceEffectPrefab, x => x.EffectType == CommonData.CurrentDanceEffect);
            if (_effect != null)
            {
                // Starts at 1 because character 0 received its effect in CharacterShowEffect. If
                // no prefab matches, no effect is made.
                for (int counter = 1; counter < createdCharacters.Count; counter++)
                {
                    createdCharacters[counter].CreateEffect(_effect);
                }
            }
        }

        /// <summary>
        /// 顯示跳舞位置特效
        /// </summary>
        public void ShowDancePositionEffect()
        {
            for (int counter = 0; counter < DancePositionEffects.Length; counter++)
            {
                // The object is activated before Play, because a particle system on an inactive
                // object does not play.
                DancePositionEffects[counter].gameObject.SetActive(true);
                DancePositionEffects[counter].Play();
            }
        }

        /// <summary>
        /// 隱藏位置特效
        /// </summary>
        public void HideDancePositionEffect()
        {
            for (int counter = 0; counter < DancePositionEffects.Length; counter++)
            {
                // Stops emission but leaves the objects active, so ShowDancePositionEffect can
                // play them again.
                DancePositionEffects[counter].Stop();
            }
        }

        /// <summary>
        /// 暫停跳舞
        /// </summary>
        public void PauseDance()
        {
            // The 0.5 second delay lets effects finish before time freezes; it runs in scaled
            // time, which is still 1, and the song pauses with it so notes keep to the music.
            pauseCoroutine = StartCoroutine(DelayPause());
        }

        /// <summary>
        /// 延遲暫停(等特效結束)
        /// </summary>
        /// <returns></returns>
        private IEnumerator DelayPause()
        {
            // Runs in scaled time. If ContinueDance stops this routine first, neither the song nor
            // the time scale is touched.
            yield return new WaitForSeconds(0.5f);
            soundSource.Pause();
            Time.timeScale = 0;
            // Kept equal to Time.timeScale here and in ContinueDance.
            CommonData.currentTimeScale = 0;
        }

        /// <summary>
        /// 繼續跳舞
        /// </summary>
        public void ContinueDance()
        {
            // Stops a pending freeze so resuming right after pausing is not overridden; the song
            // then never paused, and UnPause leaves it playing.
            if(pauseCoroutine != null)
            {
                StopCoroutine(pauseCoroutine);
            }
            soundSource.UnPause();
            Time.timeScale = 1;
            CommonData.currentTimeScale = 1;
        }

        protected override void OnDestroy()
        {
            // Time.timeScale is global, so destroying the manager while paused would otherwise
            // leave the next scene frozen.
            ContinueDance();
            base.OnDestroy();
        }
    }
}

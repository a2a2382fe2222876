/*
 * Runs the dance stage's UI. It opens character selection, and on confirmation it plays an
 * optional prop showcase and a countdown, then calls back into the game through the start action
 * it was given. During the dance, ShowButton arms the click, drag or circle-drag item for each
 * song note, and until the stored guide flags are set it pauses the dance and shows a masked
 * finger guide. SuccessOptionCallback adds a heart and then either resumes from the guide and sets
 * the flags, or reports analytics once guiding is done. Return restores the time scale, loads the
 * party scene and closes the scene-time event opened in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Party.Dance
{
    public class PartyDanceUIManager : MonoBehaviour
    {
        public GameObject ReturnButton;

        public List<PartyDanceUIButtonItem> ClickButtons;

        public List<PartyDanceUIButtonDragItem> DragButtons;

        public List<PartyDanceUIButtonCircleDragItem> CircleDragItem;

        public GameObject ConfirmSelectButton;

        public PartyUIHeartManager HeartManager;

        public PartyDanceUIHeartProgress HeartProgress;

        public PartyUICharacterSelectUI CharacterSelectUI;

        public UnityEngine.UI.Image TimeCountdown;

        public Camera UICamera;

        public PartyDanceExhibitionEffectItem[] ExhibitionEffectItems;

        public ParticleSystem ShowEffectEffect;

        /// <summary>
        /// Set by SetStartAction and invoked once the countdown's three seconds have passed.
        /// </summary>
        private Action startDanceAction;

        /// <summary>
        /// Set by SetShowEffectEndAction and invoked three seconds into the prop showcase, which
        /// happens only when a showcase plays.
        /// </summary>
        private Action showEffectEndAction;

        /// <summary>
        /// 引导点击，引导两次
        /// </summary>
        private int guideClickCount;

        void Start()
        {
            EventTriggerListener.Get(ReturnButton).onClick = ReturnButtonOnClick;
            EventTriggerListener.Get(ConfirmSelectButton).onClick = ConfirmSelectButtonOnClick;
            // The coroutine marks the stored character and clothing as selected at once, then
            // opens the picker after one second with a voice prompt.
            StartCoroutine(DelayOpenCharacterUI());

            HeartManager.SetCamera(Camera.main, UICamera);

            // Starts a scene-duration event for the current party, and ReturnButtonOnClick ends
            // the matching one. Party types other than these two send nothing.
            switch (CommonData.SelectedParty)
            {
                case PartyTypeEnum.沙滩派对:
                    DataCollection.SendEventBegin(DataCollection.DataCollectionConfig.场景时长_沙滩_舞台页面);
                    break;
                case PartyTypeEnum.万圣节派对:
                    DataCollection.SendEventBegin(DataCollection.DataCollectionConfig.场景时长_万圣节_舞台页面);
                    break;
            }
            BabySystem.ShowAdView(ADPosition.TOP_CENTER);
        }

        private IEnumerator DelayOpenCharacterUI()
        {
            CharacterSelectUI.CreateItem();
            CharacterSelectUI.SetSelectedState(CommonData.CurrentSelectToPlayCharacterCloth.PlayerType, CommonData.CurrentSelectToPlayCharacterCloth.ClothType);
            yield return new WaitForSeconds(1);
            SoundPlayManager.PlayGuideSound(PartyGuideSounds.你想让谁上台跳舞呢);
            CharacterSelectUI.OpenUI();
        }

        void Update()
        {
        }

        public void ReturnButtonOnClick(GameObject target)
        {
            // 返回 派对的时候，需要将timeScale设为1
            Time.timeScale = 1;
            // 执行再来一局，还原速率
            CommonData.currentTimeScale = 1f;
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.通用按钮);
            // With the prop cleared, TimeCountdownAndStart finds no matching showcase unless the
            // prop is chosen again.
            CommonData.CurrentDanceEffect = PartyDanceEffectEnum.None;
            switch (CommonData.SelectedParty)
            {
                case PartyTypeEnum.万圣节派对:
                    LoadingScene.Load(ProjectSceneEnum.万圣节派对);
                    break;
                case PartyTypeEnum.沙滩派对:
                    LoadingScene.Load(ProjectSceneEnum.沙滩派对);
                    break;
            }
            DataCollection.SendDanceControl();
            switch (CommonData.SelectedParty)
            {
                case PartyTypeEnum.沙滩派对:
                    DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_沙滩_舞台页面);
                    break;
                case PartyTypeEnum.万圣节派对:
                    DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_万圣节_舞台页面);
                    break;
            }
        }

        public void RewardHeart(Transform player, int number)
        {
            // Activates the heart manager first so the added hearts are visible; the other
            // overload also passes a scale through.
            HeartManager.gameObject.SetActive(true);
            HeartManager.AddHeart(player, number, null);
        }

        public void RewardHeart(Transform player, int number, float scale)
        {
            HeartManager.gameObject.SetActive(true);
            HeartManager.AddHeart(player, number, null, scale);
        }

        public void ConfirmSelectButtonOnClick(GameObject target)
        {
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.通用按钮);
            // Hiding the confirm button keeps a second countdown coroutine from starting.
            ConfirmSelectButton.SetActive(false);
            HeartManager.gameObject.SetActive(true);
            CharacterSelectUI.CloseUI();

            StartCoroutine(TimeCountdownAndStart());
        }

        private IEnumerator TimeCountdownAndStart()
        {
            // Looks up the showcase item whose effect type matches the chosen prop. Array.Find
            // returns null when none matches, and the code then skips straight to the countdown.
            var _effect = Array.Find(ExhibitionEffectItems, x => x.DanceEffectType == CommonData.CurrentDanceEffect);
            if (_effect != null)
            {
                var _go = Utility.InstantiateGO(_effect.gameObject, transform);
                _go.transform.localEulerAngles = new Vector3(0, 180, 0);
                Utility.ChangeLayer(_go, LayersName.UI);
                // The object grows to scale 200 over the first second. The shrink tween below is
                // delayed two seconds, so it runs from second two to three, stops the particles as
                // it begins and destroys the object at the end.
                _go.transform.DOScale(200, 1);
                GameObject _showEffect = Utility.InstantiateGO(ShowEffectEffect.gameObject, _go.transform);
                _showEffect.transform.localScale = ShowEffectEffect.transform.localScale;
                _showEffect.transform.localPosition = ShowEffectEffect.transform.localPosition;
                _showEffect.transform.localEulerAngles = ShowEffectEffect.transform.localEulerAngles;
                _go.transform.DOScale(0, 1).OnComplete(() =>
                {
                    Destroy(_go);
                }).SetDelay(2).OnStart(() =>
                {
                    _showEffect.GetComponent<ParticleSystem>().Stop();
                });
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.手部特效展示);
                SoundPlayManager.PlayGuideSound(PartyGuideSounds.这是送你的新道具跳舞会有神奇的效果哦);

                // With a prop, the timeline is: showcase end action at 3 s, countdown at 6 s,
                // start action at 9 s, countdown hidden at 10 s. Without a prop the countdown
                // begins at once and the start action comes at 3 s.
                yield return new WaitForSeconds(3);
                //经过一段时间的展示
                showEffectEndAction?.Invoke();
                yield return new WaitForSeconds(3);
            }

            CharacterSelectUI.gameObject.SetActive(false);
            TimeCountdown.gameObject.SetActive(true);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.倒计时);
            yield return new WaitForSeconds(3);
            startDanceAction?.Invoke();
            yield return new WaitForSeconds(1);
            TimeCountdown.gameObject.SetActive(false);
        }

        public void ShowButton(PartyDanceSongData.SongNodeInfo songInfo)
        {
            // 通过判断枚举顺序，来判断按钮的类型
            if (songInfo.ButtonType < PartyDanceButtonEnum.LeftDrag)
            {
                // Relies on PartyDanceButtonEnum declaring every click type before LeftDrag and
                // every straight drag before MoveLeftCricle. Reordering the enum changes which
                // list a note is routed to. List.Find returns null when no item matches, so each
                // type a song uses needs a matching item.
                var _click_button = ClickButtons.Find(x => x.ButtonType == songInfo.ButtonType);
                _click_button.Init(songInfo.ShowTime, SuccessOptionCallback);

                // Guides only the first two click notes until the flag is stored. The dance stays
                // paused until SuccessOptionCallback resumes it.
                if (!PlayerStorageData.HasGuideDanceClick && guideClickCount < 2)
                {
                    PartyDanceGameManager.Instance.PauseDance();
                    Singleton<PartyGuideManager>.Instance.ShowMask(_click_button.transform.position, new Vector2(512, 512));
                    Singleton<PartyGuideManager>.Instance.ShowClickGuide(_click_button.transform.position);
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.点一点这里让小伙伴们开心的跳舞吧);
                }
            }
            else if (songInfo.ButtonType < PartyDanceButtonEnum.MoveLeftCricle)
            {
                var _drag_button = DragButtons.Find(x => x.ButtonType == songInfo.ButtonType);
                _drag_button.Init(songInfo.IsReverse, songInfo.ShowTime, SuccessOptionCallback);

                if (!PlayerStorageData.HasGuideDanceDrag)
                {
                    PartyDanceGameManager.Instance.PauseDance();
                    // The mask is centred on the midpoint of the drag's two ends, so ends at x 0
                    // and x 4 give x 2.
                    Vector3 pos = _drag_button.DragStartTransfrom.position + _drag_button.DragEndTransfrom.position;
                    pos /= 2;
                    Singleton<PartyGuideManager>.Instance.ShowMask(pos, new Vector2(1024, 1024));

                    // A reversed note swaps the finger's start and end, so the guide follows the
                    // direction the player must drag.
                    if (!songInfo.IsReverse)
                    {
                        Singleton<PartyGuideManager>.Instance.ShowDanceDragGuide(_drag_button.DragStartTransfrom.position, _drag_button.DragEndTransfrom.position);
                    }
                    else
                    {
                        Singleton<PartyGuideManager>.Instance.ShowDanceDragGuide(_drag_button.DragEndTransfrom.position, _drag_button.DragStartTransfrom.position);
                    }

                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.跟着箭头方向连一连);
                }
            }
            else
            {
                var _circle_drag = CircleDragItem.Find(x => x.ButtonType == songInfo.ButtonType);
                _circle_drag.Init(songInfo.ShowTime, SuccessOptionCallback);
                if (!PlayerStorageData.HasGuideDanceCircleDrag)
                {
                    PartyDanceGameManager.Instance.PauseDance();
                    // The circle guide's mask sits at the world origin, not on the item.
                    Vector3 pos = Vector3.zero;

                    Singleton<PartyGuideManager>.Instance.ShowMask(pos, new Vector2(1024, 1024));

                    List<Vector3> _paths = new List<Vector3>();
                    // Copies the item's path transforms as world positions for the finger to loop
                    // along.
                    for (int i = 0; i < _circle_drag.PathPoints.Count; i++)
                    {
                        _paths.Add(_circle_drag.PathPoints[i].position);
                    }


                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.跟着箭头方向连一连);
                    Singleton<PartyGuideManager>.Instance.ShowDanceCircleDragGuide(_paths);
                }
            }
        }

        public void StartDance(int songNoteNumber, int characterNumber)
        {
            // The note count becomes the heart bar's total, so the hearts earned depend on the
            // share of notes hit.
            HeartProgress.Init(songNoteNumber, characterNumber);
        }

        private void SuccessOptionCallback(PartyDanceButtonEnum buttonType)
        {
            // Every success adds progress, guided ones included.
            HeartProgress.AddHeart();
            // 第一首歌之前引导
            if (buttonType < PartyDanceButtonEnum.LeftDrag)
            {
                // Mirrors the condition in ShowButton, so a note that was guided resumes the dance
                // here.
                if (!PlayerStorageData.HasGuideDanceClick && guideClickCount < 2)
                {
                    guideClickCount++;
                    PartyDanceGameManager.Instance.ContinueDance();
                    Singleton<PartyGuideManager>.Instance.HideGuide();
                    // The count goes 1 and then 2; the second guided click stores the flag, and
                    // later clicks are reported instead.
                    if (guideClickCount >= 2)
                    {
                        PlayerStorageData.HasGuideDanceClick = true;
                    }
                }
                else //上面引导过了，正式上报
                {
                    DataCollection.DanceClick();
                }
            }
            else if (buttonType < PartyDanceButtonEnum.MoveLeftCricle)
            {
                if (!PlayerStorageData.HasGuideDanceDrag)
                {
                    PartyDanceGameManager.Instance.ContinueDance();
                    Singleton<PartyGuideManager>.Instance.HideGuide();
                    // Drag and circle-drag guides are cleared after one success each.
                    PlayerStorageData.HasGuideDanceDrag = true;
                }
                else //上面引导过了，正式上报
                {
                    DataCollection.DanceDrag();
                }
            }
            else
            {
                if (!PlayerStorageData.HasGuideDanceCircleDrag)
                {
                    PartyDanceGameManager.Instance.ContinueDance();
                    Singleton<PartyGuideManager>.Instance.HideGuide();
                    PlayerStorageData.HasGuideDanceCircleDrag = true;
                }
                else
                {
                    DataCollection.DanceDragCircle();
                }
            }
        }

        public void SetMissingAction(Action action)
        {
            // Only click buttons receive the missing action; drag items are not given one here.
            for (int i = 0; i < ClickButtons.Count; i++)
            {
                ClickButtons[i].SetMissingAction(action);
            }
        }

        public void SetStartAction(Action action)
        {
            startDanceAction = action;
        }

        public void SetShowEffectEndAction(Action action)
        {
            showEffectEndAction = action;
        }
    }
}

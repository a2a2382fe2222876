/*
 * Drives the carousel from two controls. Each press of the speed button toggles isRunning, and the
 * lever, by click or horizontal drag, toggles isUpDownState but only while the ride is running.
 * Ride speed is Animator.speed, tweened over 0.5 s to 0 when stopped, 1 for normal rotation and 3
 * for up-down rotation, while blend-shape tweens move the button and lever meshes between 0 and
 * 100. Mode changes cross-fade between two animator states at the current normalized time, and
 * when the last rider leaves the ride stops.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.BeachParty
{
    public class BeachPartyBuildingCarousel : PartyBuildingItem
    {
        #region Prefab绑定
        /// <summary>
        /// 旋转木马动画组件
        /// </summary>
        public Animator CarouselAnimator;

        /// <summary>
        /// 加速按钮
        /// </summary>
        public GameObject SpeedUpButton;

        /// <summary>
        /// 上下摇杆
        /// </summary>
        public GameObject UpDownSwitch;

        /// <summary>
        /// 加速按钮的动画
        /// </summary>
        public SkinnedMeshRenderer SpeedUpButtonRenderer;

        /// <summary>
        /// 摇杆的动画
        /// </summary>
        public SkinnedMeshRenderer UpDownSwitchRenderer;

        /// <summary>
        /// 高低旋转时的特效
        /// </summary>
        public ParticleSystem UpDownEffect;

        /// <summary>
        /// 加速时的特效
        /// </summary>
        public ParticleSystem[] SpeedUpEffect;

        public ParticleSystem PressButtonEffect;
        #endregion


        /// <summary>
        /// 是否处于高低旋转状态
        /// </summary>
        private bool isUpDownState = false;

        /// <summary>
        /// 摇杆切换时间
        /// </summary>
        private float switchTime = 0;

        /// <summary>
        /// 是否已经运行
        /// </summary>
        private bool isRunning = false;

        /// <summary>
        /// 是否已经点过摇杆
        /// </summary>
        private bool hasClickUpDown = false;

        /// <summary>
        /// Accumulates the deltas of one lever drag; only the sign of its x component matters at
        /// drag end.
        /// </summary>
        private Vector2 totalDrag = Vector2.zero;
        /// <summary>
        /// Cleared for the length of a lever drag so that a click does not toggle the mode during
        /// it.
        /// </summary>
        private bool upDownCanClick = true;

        protected override void Start()
        {
            base.Start();

            EventTriggerListener.Get(SpeedUpButton).onDown = SpeedUpButtonDown;
            EventTriggerListener.Get(SpeedUpButton).onUp = SpeedUpButtonUp;

            EventTriggerListener.Get(UpDownSwitch).onClick = UpDownSwitchOnClick;
            EventTriggerListener.Get(UpDownSwitch).onBeginDrag = UpDownSwitchOnDragBegin;
            EventTriggerListener.Get(UpDownSwitch).onDrag = UpDownSwitchOnDraging;
            EventTriggerListener.Get(UpDownSwitch).onEndDrag = UpDownSwitchOnDragEnd;

            // The ride stays still until the speed button is pressed.
            CarouselAnimator.speed = 0;
        }

        protected override void Update()
        {
            base.Update();
        }

        public override bool FocuesToBuilding()
        {
            if (base.FocuesToBuilding())
            {
                // The ad stays hidden while the building is focused and is shown again in
                // AllPlayerMoveOut.
                BabySystem.HideAdView();
                return true;
            }
            return false;
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform _playPosTransform = base.PutCharacterToBuilding(character, isFromUI);
            if (_playPosTransform != null)
            {
                (character as BeachPartyCharacter).PlayCarousel();
                // A rider who joins a running ride gets the up-down effect that matches the
                // current mode.
                if (isRunning)
                    UpDownEffect.gameObject.SetActive(isUpDownState);

                // The press hint appears when the first rider sits down, and SpeedUpButtonDown
                // hides it.
                if (characterInBuilding.Count == 1)
                {
                    PressButtonEffect.gameObject.SetActive(true);
                }
            }
            return _playPosTransform;
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            base.OnCharacterOutBuilding(character);

            // The ride stops when the last rider leaves, but isUpDownState is kept, so the next
            // CarouselStart goes straight to speed 3 if up-down mode was on.
            if (characterInBuilding.Count == 0)
            {
                UpDownEffect.gameObject.SetActive(false);
                CarouselStop();
                isRunning = false;
                PressButtonEffect.gameObject.SetActive(false);
            }
        }

        private void UpDownSwitchOnDragBegin(GameObject target)
        {
            upDownCanClick = false;
            totalDrag = Vector2.zero;
        }

        private void UpDownSwitchOnDraging(GameObject target, Vector2 delta)
        {
            totalDrag += delta;
        }

        private void UpDownSwitchOnDragEnd(GameObject target)
        {
            // A net leftward drag such as (-30, 5) turns up-down mode on, and any other total,
            // zero included, turns it off. Sound, UI close and tip run only when the mode actually
            // changes, while the state method is applied either way. On a stopped ride a drag
            // changes nothing.
            if (isRunning)
            {
                if (totalDrag.x < 0)
                {
                    if (!isUpDownState)
                    {
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶摇杆);
                        PartyUIManager.Instance.CloseCharacterSelectUI();
                        TipToClick();
                    }
                    isUpDownState = true;
                    PlayUpDownState();
                }
                else
                {
                    if (isUpDownState)
                    {
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶摇杆);
                        PartyUIManager.Instance.CloseCharacterSelectUI();
                        TipToClick();
                    }
                    isUpDownState = false;
                    StopUpDownState();
                }
            }
            upDownCanClick = true;
        }

        /// <summary>
        /// Toggles the ride on press, not on release. The tween copies the blend-shape weight into
        /// a local, eases it to 100 over 0.5 s and writes it back to the renderer on each update;
        /// SpeedUpButtonUp eases it back to 0 the same way.
        /// </summary>
        private void SpeedUpButtonDown(GameObject target)
        {
            float _blendShape = SpeedUpButtonRenderer.GetBlendShapeWeight(0);
            DOTween.To(() =>
            {
                return _blendShape;
            }, x =>
            {
                _blendShape = x;
            }, 100, 0.5f).OnUpdate(() =>
            {
                SpeedUpButtonRenderer.SetBlendShapeWeight(0, _blendShape);
            });
            PartyUIManager.Instance.CloseCharacterSelectUI();
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶按键);
            PressButtonEffect.gameObject.SetActive(false);
            OnFingerDown();
            if (isRunning)
            {
                CarouselStop();
            }
            else
            {
                CarouselStart();
            }
            isRunning = !isRunning;
        }

        private void SpeedUpButtonUp(GameObject target)
        {
            float _blendShape = SpeedUpButtonRenderer.GetBlendShapeWeight(0);
            DOTween.To(() =>
            {
                return _blendShape;
            }, x =>
            {
                _blendShape = x;
            }, 0, 0.5f).OnUpdate(() =>
            {
                SpeedUpButtonRenderer.SetBlendShapeWeight(0, _blendShape);
            });
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶按键);
            OnFingerUp();
        }

        /// <summary>
        /// 上下摇杆的点击响应事件
        /// </summary>
        private void UpDownSwitchOnClick(GameObject target)
        {
            if (isRunning && upDownCanClick)
            {
                // Set before the debounce check, so even an ignored click silences the lever hint
                // in TipObject.
                hasClickUpDown = true;
                // Clicks less than 0.5 s apart are dropped: after a switch at 10.0 s, a click at
                // 10.3 s is ignored and one at 10.6 s toggles.
                if (Time.time - switchTime < 0.5f)
                    return;

                switchTime = Time.time;

                isUpDownState = !isUpDownState;
                if (isUpDownState)
                {
                    PlayUpDownState();
                }
                else
                {
                    StopUpDownState();
                }
                // A null target toggles the mode without sound, UI close or tip.
                if (target != null)
                {
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶摇杆);
                    PartyUIManager.Instance.CloseCharacterSelectUI();
                    TipToClick();
                }
            }
        }


        private void PlayUpDownState()
        {
            // Passing this time to CrossFade makes the up-down state continue from the same point
            // of the rotation.
            float currentAniTime = CarouselAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            //摇杆动画
            float _blendShape = UpDownSwitchRenderer.GetBlendShapeWeight(0);
            // Callers set isUpDownState before calling, so the animator bool and the effect follow
            // the new mode.
            CarouselAnimator.SetBool("UpDown", isUpDownState);
            UpDownEffect.gameObject.SetActive(isUpDownState);
            DOTween.To(() =>
            {
                return _blendShape;
            }, x =>
            {
                _blendShape = x;
            }, 100, 0.5f).OnUpdate(() =>
            {
                UpDownSwitchRenderer.SetBlendShapeWeight(0, _blendShape);
            });
            CarouselAnimator.CrossFade("高低旋转", 0.1f, 0, currentAniTime);
            for (int i = 0; i < characterList.Count; i++)
            {
                (characterList[i] as BeachPartyCharacter).PlaySpeedUp();
            }
            CarouselSpeedUp();
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶彩带);
        }

        private void StopUpDownState()
        {
            // Mirrors PlayUpDownState. The lever eases back to 0, the normal state resumes at the
            // same point, and CarouselStart sees isUpDownState as false and eases the speed back
            // to 1.
            float currentAniTime = CarouselAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            //摇杆动画
            float _blendShape = UpDownSwitchRenderer.GetBlendShapeWeight(0);
            CarouselAnimator.SetBool("UpDown", isUpDownState);
            UpDownEffect.gameObject.SetActive(isUpDownState);
            DOTween.To(() =>
            {
                return _blendShape;
            }, x =>
            {
                _blendShape = x;
            }, 0, 0.5f).OnUpdate(() =>
            {
                UpDownSwitchRenderer.SetBlendShapeWeight(0, _blendShape);
            });
            CarouselAnimator.CrossFade("普通旋转", 0.1f, 0, currentAniTime);

            for (int i = 0; i < characterList.Count; i++)
            {
                (characterList[i] as BeachPartyCharacter).StopSpeedUp();
            }

            CarouselStart();
        }

        /// <summary>
        /// 启动旋转木马的过程。
        /// </summary>
        private void CarouselStart()
        {
            // When up-down mode is on, this skips normal speed and goes to speed 3 with its
            // effects. Otherwise speed eases to 1, the normal loop sound plays and the speed-up
            // effects are turned off.
            float _speed = CarouselAnimator.speed;
            if (isUpDownState)
            {
                CarouselSpeedUp();
                UpDownEffect.gameObject.SetActive(true);
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶彩带);
                for (int i = 0; i < characterList.Count; i++)
                {
                    (characterList[i] as BeachPartyCharacter).PlaySpeedUp();
                }
            }
            else
            {
                DOTween.To(() =>
                {
                    return _speed;
                }, x =>
                {
                    _speed = x;
                }, 1f, 0.5f).OnUpdate(() =>
                {
                    CarouselAnimator.speed = _speed;
                });

                SoundPlayManager.PlayLoopEffectSound(PartyEffectSounds.木桶运行常速);

                for (int i = 0; i < SpeedUpEffect.Length; i++)
                {
                    SpeedUpEffect[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 加速
        /// </summary>
        private void CarouselSpeedUp()
        {
            // Eases from the animator's current speed, so it works whether the ride is stopped or
            // at normal speed.
            float _speed = CarouselAnimator.speed;
            DOTween.To(() =>
            {
                return _speed;
            }, x =>
            {
                _speed = x;
            }, 3f, 0.5f).OnUpdate(() =>
            {
                CarouselAnimator.speed = _speed;
            });

            SoundPlayManager.PlayLoopEffectSound(PartyEffectSounds.木桶加速运行);

            for (int i = 0; i < SpeedUpEffect.Length; i++)
            {
                SpeedUpEffect[i].gameObject.SetActive(true);
                SpeedUpEffect[i].Play();
            }
        }

        /// <summary>
        /// 关停旋转木马
        /// </summary>
        private void CarouselStop()
        {
            // Brings speed to 0 and clears every speed effect and rider speed-up animation, but
            // leaves isUpDownState and isRunning unchanged.
            float _speed = CarouselAnimator.speed;
            DOTween.To(() =>
            {
                return _speed;
            }, x =>
            {
                _speed = x;
            }, 0, 0.5f).OnUpdate(() =>
            {
                CarouselAnimator.speed = _speed;
            });

            SoundPlayManager.StopLoopEffectSound();
            for (int i = 0; i < SpeedUpEffect.Length; i++)
            {
                SpeedUpEffect[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < characterList.Count; i++)
            {
                (characterList[i] as BeachPartyCharacter).StopSpeedUp();
            }

            UpDownEffect.gameObject.SetActive(false);
        }


        public override void OnCharacterPickUp(PartyCharacter character)
        {
            base.OnCharacterPickUp(character);
        }

        /// <summary>
        /// 砰一下方法
        /// </summary>
        protected override void TipObject()
        {
            // The lever hint plays only for a running, occupied ride whose lever has never been
            // clicked; dragging the lever does not count as a click.
            base.TipObject();
            if (!hasClickUpDown && isRunning && characterInBuilding.Count > 0)
            {
                SoundPlayManager.PlayGuideSound(PartyGuideSounds.点一点摇杆会有惊喜哦);
            }
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            // isRunning is reset here because CarouselStop does not change it.
            CarouselStop();
            isRunning = false;
            BabySystem.ShowAdView(ADPosition.TOP_CENTER);
        }
    }
}

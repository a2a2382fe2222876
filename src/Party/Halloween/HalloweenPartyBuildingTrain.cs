/*
 * Runs a train ride controlled by a speed lever with three gears, 0 to 2. Taps cycle the gear, and
 * horizontal drags step it down or up. Both paths go through UpdateSpeedJoystickState for the
 * lever angle, animator speed and whistle, then through PlayTrainSoundAndChangeCharacterState for
 * the loop sound, the "Run" flag and the riders' speed-up animations. Animator state callbacks
 * show the movement effect during the 开一圈 state. Emptying the train resets the gear and lever, and
 * a guide hint plays until the player has changed speed once.
 */
namespace Party.Halloween
{
    using UnityEngine;
    using DG.Tweening;

    public class HalloweenPartyBuildingTrain : PartyBuildingItem
    {
        public Animator TrainAnimator;
        public ParticleSystem TrainMoveEffect;
        public GameObject SpeedJoystick;
        public Transform SpeedJoystickTransform;
        /// <summary>
        /// Gear 0 stops the train, 1 is normal and 2 is fast; Start sets it to 0.
        /// </summary>
        private int gearCount = 1;
        /// <summary>
        /// Set on the first speed change and never cleared here; it silences the guide hint in
        /// TipObject.
        /// </summary>
        private bool hasChangeSpeed = false;
        /// <summary>
        /// Cleared during a drag so a tap cannot change the gear mid-drag; restored when the drag
        /// ends.
        /// </summary>
        private bool speedJoystickCanClick = true;
        private Vector2 totalDrag;
        /// <summary>
        /// Gear before the last update, used so the whistle plays only when leaving gear 0.
        /// </summary>
        private int lastGearCount = 0;

        /// <summary>
        /// Time before which the whistle will not play again; 0 means it has not played yet.
        /// </summary>
        private float nextPlayTrainStartSoundTime;
        protected override void Start()
        {
            base.Start();
            // Every AnimationStateMachine behaviour on the animator reports state entry and exit
            // here, which drives the movement effect.
            AnimationStateMachine[] animations = TrainAnimator.GetBehaviours<AnimationStateMachine>();
            for (int i = 0; i < animations.Length; i++)
            {
                animations[i].EnterStateCallback = SetCurrentAnimationState;
                animations[i].ExitStateCallback = SetExitAnimationState;
            }
            EventTriggerListener.Get(SpeedJoystick).onClick = SpeedJoystickOnClick;
            EventTriggerListener.Get(SpeedJoystick).onBeginDrag = SpeedJoystickOnDragBegin;
            EventTriggerListener.Get(SpeedJoystick).onDrag = SpeedJoystickOnDraging;
            EventTriggerListener.Get(SpeedJoystick).onEndDrag = SpeedJoystickOnDragEnd;
            // Starts at gear 0 and turns the lever to 90 + (0 - 1) * 45 = 45 degrees over 0.5 s.
            gearCount = 0;
            float value = SpeedJoystickTransform.localEulerAngles.z;
            DOTween.To(() => value, x => value = x, 90 + (gearCount - 1) * 45, 0.5f).OnUpdate(() =>
            {
                SpeedJoystickTransform.localEulerAngles = new Vector3(0, 0, value);
            });
        }

        private void SpeedJoystickOnClick(GameObject target)
        {
            if (isFocused && speedJoystickCanClick)
            {
                gearCount++;
                // Taps cycle the gear 0, 1, 2, 0.
                if (gearCount > 2)
                {
                    gearCount = 0;
                }
                UpdateSpeedJoystickState();

                SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶摇杆);
                Singleton<PartyUIManager>.Instance.CloseCharacterSelectUI();
                PlayTrainSoundAndChangeCharacterState();
                TipToClick();
                hasChangeSpeed = true;
            }

        }

        private void UpdateSpeedJoystickState()
        {
            float value = SpeedJoystickTransform.localEulerAngles.z;
            // Lever angle per gear: 0 gives 45, 1 gives 90 and 2 gives 135 degrees, tweened from
            // the current angle over 0.5 s.
            DOTween.To(() => value, x => value = x, 90 + (gearCount - 1) * 45, 0.5f).OnUpdate(() =>
            {
                SpeedJoystickTransform.localEulerAngles = new Vector3(0, 0, value);
            });
            // Animator speed per gear: 0 gives 0, 1 gives 0.5 and 2 gives 1. At gear 0 the
            // animation freezes even though "Run" stays set.
            TrainAnimator.speed = 0.5f + (gearCount - 1) * 0.5f;
            if (lastGearCount == 0 && gearCount != 0)
            {
                // The whistle plays only when rising out of gear 0, and only after the previous
                // deadline. The new deadline is the value PlayEffectSound returns plus Time.time.
                if (nextPlayTrainStartSoundTime == 0 || nextPlayTrainStartSoundTime < Time.time)
                {
                    nextPlayTrainStartSoundTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.火车汽笛);
                    nextPlayTrainStartSoundTime += Time.time;
                }
            }
            lastGearCount = gearCount;
        }

        private void UpdateTrainState()
        {
        }

        private void SpeedJoystickOnDragBegin(GameObject target)
        {
            speedJoystickCanClick = false;
            totalDrag = Vector2.zero;
        }

        private void SpeedJoystickOnDraging(GameObject target, Vector2 delta)
        {
            totalDrag += delta;
        }

        private void SpeedJoystickOnDragEnd(GameObject target)
        {
            if (!isFocused)
            {
                speedJoystickCanClick = true;
                return;
            }
            // Only the sign of the summed x movement matters: left lowers the gear, while right or
            // zero raises it. At either end (0 or 2), nothing changes and no sound plays.
            if (totalDrag.x < 0)
            {
                if (gearCount > 0)
                {
                    gearCount--;
                    UpdateSpeedJoystickState();
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶摇杆);
                    Singleton<PartyUIManager>.Instance.CloseCharacterSelectUI();
                    PlayTrainSoundAndChangeCharacterState();
                    TipToClick();
                    hasChangeSpeed = true;
                }
            }
            else
            {
                if (gearCount < 2)
                {
                    gearCount++;
                    UpdateSpeedJoystickState();
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.木桶摇杆);
                    Singleton<PartyUIManager>.Instance.CloseCharacterSelectUI();
                    PlayTrainSoundAndChangeCharacterState();
                    TipToClick();
                    hasChangeSpeed = true;
                }
            }
            // Re-enables taps however the drag ended.
            speedJoystickCanClick = true;
        }

        private void PlayTrainSoundAndChangeCharacterState()
        {
            switch (gearCount)
            {
                // Gear 0 stops the loop sound and the riders' speed-up but leaves "Run" true; the
                // zero animator speed is what halts the train.
                case 0:
                    SoundPlayManager.StopLoopEffectSound();
                    for (int i = 0; i < characterList.Count; i++)
                    {
                        ((HalloweenPartyCharacter)characterList[i]).StopSpeedUp();
                    }
                    break;
                case 1:
                    SoundPlayManager.PlayLoopEffectSound(PartyEffectSounds.小火车2);
                    TrainAnimator.SetBool("Run", true);
                    break;
                // Gear 2 is the only gear that puts riders into the speed-up animation.
                case 2:
                    TrainAnimator.SetBool("Run", true);
                    SoundPlayManager.PlayLoopEffectSound(PartyEffectSounds.小火车3);
                    for (int i = 0; i < characterList.Count; i++)
                    {
                        ((HalloweenPartyCharacter)characterList[i]).PlaySpeedUp();
                    }
                    break;
            }
        }
        protected virtual void SetCurrentAnimationState(int nameHash)
        {
            // The state is matched against the hash of the full path string "Base Layer.开一圈".
            if (nameHash == Animator.StringToHash("Base Layer.开一圈"))
            {
                TrainMoveEffect.gameObject.SetActive(true);
                TrainMoveEffect.Play();
            }
        }

        protected virtual void SetExitAnimationState(int nameHash)
        {
            if (nameHash == Animator.StringToHash("Base Layer.开一圈"))
            {
                // The effect is stopped but left active, so the next entry only needs Play.
                TrainMoveEffect.Stop();
            }
        }

        // Update is called once per frame
        protected override void Update()
        {
            base.Update();
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform t = base.PutCharacterToBuilding(character, isFromUI);
            if (t != null)
            {
                ((HalloweenPartyCharacter)character).PlayOnTheTrain();
                // A newcomer at gear 2 gets the speed-up animation straight away; the loop sound
                // and "Run" flag are then refreshed for the current gear.
                if (gearCount == 2)
                {
                    ((HalloweenPartyCharacter)character).PlaySpeedUp();
                }
                PlayTrainSoundAndChangeCharacterState();
            }
            return t;
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            base.OnCharacterOutBuilding(character);
            ((HalloweenPartyCharacter)character).StopSpeedUp();
        }
        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            TrainAnimator.SetBool("Run", false);
            SoundPlayManager.StopLoopEffectSound();

            // Leaving the train resets the gear to 0 and returns the lever to 45 degrees.
            gearCount = 0;
            // lastGearCount is zeroed as well, so the next rise from gear 0 can whistle again.
            lastGearCount = 0;
            float value = SpeedJoystickTransform.localEulerAngles.z;
            DOTween.To(() => value, x => value = x, 90 + (gearCount - 1) * 45, 0.5f).OnUpdate(() =>
            {
                SpeedJoystickTransform.localEulerAngles = new Vector3(0, 0, value);
            });
            TrainMoveEffect.Stop();
        }
        protected override void TipObject()
        {
            base.TipObject();
            // The spoken hint to tap the lever plays only until the gear has been changed once.
            if (!hasChangeSpeed)
            {
                SoundPlayManager.PlayGuideSound(PartyGuideSounds.点一点摇杆让火车开快些吧);
            }
        }
    }
}

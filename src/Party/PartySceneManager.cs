/*
 * Coordinates the party scene. It turns touch drags and rotations into camera moves, drops dragged
 * characters onto buildings or terrain, and tracks which building the camera is focused on. Three
 * flags gate input. CanDrag and CanControl are cleared during the opening guide, cheers, camera
 * follows and returns from a building. IsEnterBuildingState stays set from entering a building
 * until the camera has tweened back. Other code reaches this manager as a singleton to add
 * characters, start cheers, focus buildings and follow targets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Party.BeachParty;

namespace Party
{
    public class PartySceneManager : Singleton<PartySceneManager>
    {
        public PartyCameraController CameraController;
        public PartyInputManager InputManager;
        public PartyCharacterManager CharacterManager;
        public PartyCharacterTargetManager TargetManager;
        public PartyBuildingItem[] BuildingsInParty;
        public PartyStage Stage;

        /// <summary>
        /// True from entering a building until its return callback runs, which is earlier than
        /// IsEnterBuildingState clears.
        /// </summary>
        public bool IsFocus { get { return currentFocusBuilding != null; } }
        public bool CanControl { get; protected set; }
        public bool CanDrag { get; protected set; }
        public bool IsEnterBuildingState { get; protected set; }

        /// <summary>
        /// Captured once per drag in DragStart, so a drag that begins on UI never pans the camera,
        /// wherever it moves afterwards.
        /// </summary>
        protected bool isOnUI;
        private PartyBuildingItem currentFocusBuilding;
        /// <summary>
        /// Where the held character was picked up, used to put it back when a drop hits neither a
        /// building nor terrain.
        /// </summary>
        private Vector3 characterDragStartPosition;

        protected virtual void Start()
        {
            DataCollection.SendEnterParty();
            DataCollection.SendEnterPartyBuildingAfterAllUnlock();

            // The callback chooses the opening. If the drink guide is done and nothing is
            // unlocking, the camera intro runs; if the guide is not done, the guided walk to the
            // drink machine runs. If the guide is done but an unlock is running, neither runs and
            // both flags keep their false default here.
            Singleton<PartyUIManager>.Instance.InitDecoration(isFirst =>
            {
                if (PlayerStorageData.HasGuideBeachDrinkBefore && !Singleton<PartyHeartProgressManager>.Instance.IsUnlocking)
                {
                    if (isFirst)
                    {
                        SoundPlayManager.PlayGuideSound(PartyGuideSounds.派对开始啦和小伙伴一起去玩吧);
                    }

                    CameraController.TweenCameraToStartPosition(() =>
                    {
                        CanDrag = true;
                        CanControl = true;
                    });
                }
                else if (!PlayerStorageData.HasGuideBeachDrinkBefore)
                {
                    StartCoroutine(GuideToBeachDrink());
                }
            });

            CharacterManager.Init(OnPickUpCharacter, OnDragCharacterEnd);
            SoundPlayManager.PlayBackgroundSound();

            // Only the two listed party types start a scene-time event; any other type sends none.
            switch (CommonData.SelectedParty)
            {
                case PartyTypeEnum.沙滩派对:
                    DataCollection.SendEventBegin(DataCollection.DataCollectionConfig.场景时长_沙滩派对大场景页面);
                    DataCollection.CurrentBeginScene = DataCollection.DataCollectionConfig.场景时长_沙滩派对大场景页面;
                    break;
                case PartyTypeEnum.万圣节派对:
                    DataCollection.SendEventBegin(DataCollection.DataCollectionConfig.场景时长_万圣节派对大场景页面);
                    DataCollection.CurrentBeginScene = DataCollection.DataCollectionConfig.场景时长_万圣节派对大场景页面;
                    break;
            }
        }

        private void OnEnable()
        {
            // Every handler added here is removed in OnDisable, so enabling again never subscribes
            // twice.
            InputManager.onDragStart += DragStart;
            InputManager.onDrag += Draging;
            InputManager.onDragEnd += DragEnd;

            InputManager.onRotateStart += RotateStart;
            InputManager.onRotate += Rotate;
            InputManager.onRotateEnd += RotateEnd;
        }

        private void OnDisable()
        {
            InputManager.onDragStart -= DragStart;
            InputManager.onDrag -= Draging;
            InputManager.onDragEnd -= DragEnd;

            InputManager.onRotateStart -= RotateStart;
            InputManager.onRotate -= Rotate;
            InputManager.onRotateEnd -= RotateEnd;
        }

        #region Touch Callback

        private void DragStart(Vector2 delta)
        {
            isOnUI = Utility.IsPointerOverUIObject();
        }

        private void Draging(Vector2 delta)
        {
            if (CanDrag && !isOnUI && !IsEnterBuildingState)
            {
                CameraController.MoveCamera(delta);
            }
        }

        /// <summary>
        /// Inertia is skipped while a building is focused, while Draging only checks
        /// IsEnterBuildingState.
        /// </summary>
        private void DragEnd(Vector2 delta, float deltaTime)
        {
            if (CanDrag && !isOnUI && !IsFocus)
            {
                CameraController.MoveCameraInertance(delta, deltaTime);
            }
        }

        private void RotateStart(float delta)
        {
        }

        private void Rotate(float delta)
        {
            if (CanDrag && !IsFocus)
            {
                CameraController.RotateCamera(delta);
            }
        }

        private void RotateEnd(float delta)
        {
        }

        #endregion Touch Callback

        private void OnPickUpCharacter(PartyCharacter character)
        {
            // Camera dragging is off while a character is held, and the focused building's drop
            // spots are shown.
            CanDrag = false;
            characterDragStartPosition = character.transform.position;

            ShowCurrentFocusBuildingPosition();
        }

        private void OnDragCharacterEnd(PartyCharacter character, PointerEventData eventData)
        {
            CanDrag = true;

            bool hitTerrain = false;
            PartyBuildingItem hitBuilding = null;

            Ray ray = Camera.main.ScreenPointToRay(eventData.position);
            // Hits are checked in array order. Terrain hits seen before a building move the
            // character to that point, and the first building found ends the search.
            RaycastHit[] hits = Physics.RaycastAll(ray);

            foreach (var item in hits)
            {
                if (item.collider.GetComponent<PartyBuildingItem>() != null)
                {
                    hitBuilding = item.collider.GetComponent<PartyBuildingItem>();
                    break;
                }
                else if (item.collider.tag == TagsName.Terrain)
                {
                    character.transform.position = item.point;

                    hitTerrain = true;
                }
            }

            // A building without play positions counts as a miss, so the drop falls through to the
            // terrain branch.
            if (hitBuilding != null && hitBuilding.PlayPosition.Count > 0)
            {
                // While one building is focused, dropping onto a different building does not seat
                // the character; it is put on the terrain instead.
                if (currentFocusBuilding != null && currentFocusBuilding != hitBuilding)
                {
                    // Clamps the height to 0.02 when it is further from zero. For example, 1.3
                    // becomes 0.02, while 0.01 is left alone.
                    if (Mathf.Abs(character.transform.position.y) > 0.02f)
                    {
                        Vector3 position = character.transform.position;
                        position.y = 0.02f;
                        character.transform.position = position;
                    }

                    character.PutCharacterToTerrain();

                    // While the chair guide at the drink machine is unfinished, the guide step is
                    // refreshed after a drop that puts the character on terrain.
                    if (!PlayerStorageData.HasGuideBeachPutQiqiToChairBefore && IsFocus && currentFocusBuilding.BuildingType == PartyBuildingEnum.沙滩饮料机)
                    {
                        ((BeachPartyBuildingDrinks)currentFocusBuilding).UpdateGuide();
                    }
                }
                else
                {
                    hitBuilding.PutCharacterToBuilding(character);
                }
            }
            else
            {
                // With no building and no terrain under the pointer, the character goes back to
                // where it was picked up.
                if (!hitTerrain)
                {
                    character.transform.position = characterDragStartPosition;
                    if (Mathf.Abs(character.transform.position.y) > 0.02f)
                    {
                        Vector3 position = character.transform.position;
                        position.y = 0.02f;
                        character.transform.position = position;
                    }
                }

                character.PutCharacterToTerrain();


                if (!PlayerStorageData.HasGuideBeachPutQiqiToChairBefore && IsFocus && currentFocusBuilding.BuildingType == PartyBuildingEnum.沙滩饮料机)
                {
                    ((BeachPartyBuildingDrinks)currentFocusBuilding).UpdateGuide();
                }
            }

            // Pairs with the show call in OnPickUpCharacter.
            HideCurrentFocusBuildingPosition();
        }

        public void DragCharacterAndMoveCamera(Vector2 moveDelta)
        {
            // Dragging a character does not pan the camera while inside a building.
            if (!IsEnterBuildingState)
            {
                CameraController.DragCharacterAndMoveCamera(moveDelta);
            }
        }

        public void SetCameraCanDrag(bool canDrag)
        {
            CanDrag = canDrag;
        }

        public void SetCanControl(bool canControl)
        {
            CanControl = canControl;
        }

        #region Character Functions

        public void AddCharacter(PartyPlayerOrderData.PlayerWithCloth character, Vector3 position)
        {
            CharacterManager.AddCharacter(character, position);
        }

        public void AddCharacter(PartyPlayerOrderData.PlayerWithCloth character)
        {
            CharacterManager.AddCharacter(character);
        }

        public void AddCharacterToBuilding(PartyPlayerOrderData.PlayerWithCloth character, PartyBuildingItem building, Vector3 position)
        {
            CharacterManager.AddCharacterToBuilding(character, building, position);
        }

        public PartyBuildingEnum GetCharacterTarget()
        {
            return TargetManager.GetATarget();
        }

        public RenderTexture ShowCharacterTarget(PartyBuildingEnum type)
        {
            return TargetManager.ShowTarget(type);
        }

        public void CloseCharacterTarget(RenderTexture texture)
        {
            TargetManager.CloseTarget(texture);
            CharacterManager.HideCharacterTarget();
        }

        #endregion Character Functions

        #region Cheer Functions

        public void StartCheerState()
        {
            CanDrag = false;
            CanControl = false;
            Singleton<PartyUIManager>.Instance.ShowCheerEffect();
        }

        public void CharacterGotoStageAndCheer(Vector3 centerPosition)
        {
            CharacterManager.EveryoneGoToCheer(centerPosition);
            Stage.PlayDance();

            Singleton<PartyUIManager>.Instance.ShowCheerEffect();
        }

        public void StopCheerState()
        {
            // Outside a building focus both flags come back on. With a building focused, they keep
            // the values StartCheerState gave them.
            if (currentFocusBuilding == null)
            {
                CanDrag = true;
                CanControl = true;
            }

            Singleton<PartyUIManager>.Instance.HideCheerEffect();
        }

        #endregion Cheer Functions

        #region PartyBuilding Functions

        public void EnterPartyBuildingMoveCameraAndLock(Transform cameraTarget, Vector3 lookAt, PartyBuildingItem building, Action returnAction)
        {
            // Billboards stay hidden until the camera has fully returned from the building.
            CharacterManager.SetCanShowBillboard(false);

            currentFocusBuilding = building;

            IsEnterBuildingState = true;
            // The character list is offered only once the drink guide is done.
            if (PlayerStorageData.HasGuideBeachDrinkBefore)
            {
                Singleton<PartyUIManager>.Instance.ShowCharacterSelectUI();
            }
            CameraController.TweenCameraToTargetPosition(cameraTarget, lookAt, null);

            // The callback is the return path. Input is locked, returnAction runs while IsFocus is
            // still true, and the camera tweens back. Only after the tween are input, building
            // state and billboards restored. currentFocusBuilding is cleared as soon as the tween
            // starts, so IsFocus is already false during it.
            Singleton<PartyUIManager>.Instance.ShowPartyBuildingUI(() =>
            {
                CanDrag = false;
                CanControl = false;

                if (returnAction != null)
                {
                    returnAction();
                }

                CameraController.TweenCameraToNormalFromPartyBuilding(() =>
                {
                    CanDrag = true;
                    CanControl = true;
                    IsEnterBuildingState = false;

                    CharacterManager.SetCanShowBillboard(true);
                    Singleton<PartyHeartProgressManager>.Instance.UpdateLockObjects();
                });

                currentFocusBuilding = null;
            });
        }

        public PartyBuildingItem GetGoToPartyBuilding(PartyBuildingEnum buildingType)
        {
            // Returns the first building of that type, or null when none is listed.
            return Array.Find(BuildingsInParty, x => x.BuildingType == buildingType);
        }

        #endregion PartyBuilding Functions

        #region Camera Functions

        public void SetCameraFollowTarget(Transform target)
        {
            // Both flags are off while the camera follows. StopCameraFollowTarget turns both back
            // on, whatever they were before.
            CanControl = false;
            CanDrag = false;
            CameraController.SetFollowTarget(target);
        }

        public void StopCameraFollowTarget()
        {
            CanControl = true;
            CanDrag = true;
            CameraController.StopFollowTarget();
        }

        #endregion Camera Functions

        #region Add On Functions

        /// <summary>
        /// Waits for the duration returned by the guide sound, then grants control but not camera
        /// dragging, and focuses the drink machine.
        /// </summary>
        private IEnumerator GuideToBeachDrink()
        {
            float _delayTime = SoundPlayManager.PlayGuideSound(PartyGuideSounds.派对开始啦和小伙伴一起去玩吧);
            yield return new WaitForSeconds(_delayTime);

            CanControl = true;
            GetGoToPartyBuilding(PartyBuildingEnum.沙滩饮料机).FocuesToBuilding();
        }

        public PartyCharacter GetAPartyCharacterByType(CharactersEnum characterType)
        {
            return CharacterManager.GetACharacterByType(characterType);
        }

        public void ShowCurrentFocusBuildingPosition()
        {
            if (currentFocusBuilding != null)
            {
                currentFocusBuilding.ShowPositionEffect();
            }
        }

        public void HideCurrentFocusBuildingPosition()
        {
            if (currentFocusBuilding != null)
            {
                currentFocusBuilding.HidePositionEffect();
            }
        }

        public void StartShowCharacterBillboard()
        {
            CharacterManager.StartShowCharacterBillboard();
        }

        #endregion Add On Functions
    }
}

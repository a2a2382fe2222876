using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party
{
    /// <summary>
    /// A party guest. It walks its NavMeshAgent where it is sent and reports each arrival; the
    /// finger picks it up and drops it; a building seats it at a play position; its billboard
    /// shows the building it wants; it changes clothes, wears hats and cheers.
    /// </summary>
    public class PartyCharacter : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public CharactersEnum CharacterType;
        public PartyCharacterAnimatorController AnimController;
        public NavMeshAgent CharacterAgent;
        public PartyCharacterBillboard BillBoard;
        public Transform HatParent;
        public Transform RightHand;
        public GameObject Shadow;

        /// <summary>
        /// The outfit the character came with, and the one it wears.
        /// </summary>
        public CharacterClothesEnum DefaultCloth { get; private set; }
        public CharacterClothesEnum CurrentCloth { get; private set; }
        /// <summary>
        /// The building the character wants to go to; None without a goal.
        /// </summary>
        public PartyBuildingEnum TargetType { get; private set; }
        public bool IsInBuilding { get; private set; }

        private Action<bool> moveEndAction;
        private Action<PartyCharacter> pickUpCharacterAction;
        private Action<PartyCharacter, PointerEventData> dragCharacterEndAction;
        private Action<PartyCharacter> stopNormalMoveEndAction;
        private Action<PartyCharacter> hideTargetAction;
        private Action<PartyCharacter> outBuildingAction;
        private Action<PartyCharacter> pickUpAction;
        private Action<PartyCharacter> destroyAction;
        private Transform terrainParent;
        private GameObject hat;
        private bool isMoving;
        private bool isDragging;
        private bool canShowBillboard = true;
        private float dragDepth;

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
            if (isMoving && CharacterAgent.enabled && CharacterAgent.remainingDistance <= CharacterAgent.stoppingDistance)
            {
                isMoving = false;
                AnimController.PlayWalk(false);
                if (moveEndAction != null) moveEndAction(false);
            }
        }

        private void OnDestroy()
        {
            if (destroyAction != null) destroyAction(this);
        }

        /// <summary>
        /// Sets up the animations; moveEnd is told when a walk ends (true: walk on at once).
        /// </summary>
        public virtual void Init(PartyCharacterAnimationHashs hash, Action<bool> moveEnd)
        {
            moveEndAction = moveEnd;
            terrainParent = transform.parent;
            AnimController.Init(hash);
        }

        /// <summary>
        /// The parent the character goes back to when it leaves a building.
        /// </summary>
        public void SetParent(Transform parent)
        {
            terrainParent = parent;
            transform.SetParent(parent);
        }

        #region Callbacks

        /// <summary>
        /// Told when the finger picks the character up and when it lets go.
        /// </summary>
        public void SetDragCharacterAction(Action<PartyCharacter> pickUp, Action<PartyCharacter, PointerEventData> dragEnd)
        {
            pickUpCharacterAction = pickUp;
            dragCharacterEndAction = dragEnd;
        }

        /// <summary>
        /// Told when StopMove ends the wandering.
        /// </summary>
        public void SetStopNormalMoveEndAction(Action<PartyCharacter> action)
        {
            stopNormalMoveEndAction = action;
        }

        /// <summary>
        /// Told when the goal billboard is dropped.
        /// </summary>
        public void SetHideTargetAction(Action<PartyCharacter> action)
        {
            hideTargetAction = action;
        }

        /// <summary>
        /// The building's callbacks: leaving it, being picked up out of it, being destroyed in it.
        /// </summary>
        public void SetCharacterOutBuildingAction(Action<PartyCharacter> action)
        {
            outBuildingAction = action;
        }

        public void SetPickUpAction(Action<PartyCharacter> action)
        {
            pickUpAction = action;
        }

        public void SetDestroyAction(Action<PartyCharacter> action)
        {
            destroyAction = action;
        }

        #endregion

        #region Move

        /// <summary>
        /// Walks to the position; the walk's end is reported to the Init callback.
        /// </summary>
        public void MoveToPosition(Vector3 position, float speed, float angularSpeed)
        {
            CharacterAgent.enabled = true;
            CharacterAgent.speed = speed;
            CharacterAgent.angularSpeed = angularSpeed;
            CharacterAgent.SetDestination(position);
            isMoving = true;
            AnimController.PlayWalk(true);
        }

        /// <summary>
        /// Stops walking and wandering.
        /// </summary>
        public void StopMove()
        {
            if (CharacterAgent.enabled)
            {
                CharacterAgent.ResetPath();
            }
            isMoving = false;
            AnimController.PlayWalk(false);
            if (stopNormalMoveEndAction != null) stopNormalMoveEndAction(this);
        }

        public void StopMoveToBillboardBuilding()
        {
            StopMove();
        }

        #endregion

        #region Building

        /// <summary>
        /// Seats the character at a play position of a building.
        /// </summary>
        public void PutCharacterToBuilding(Transform position)
        {
            StopMove();
            CharacterAgent.enabled = false;
            IsInBuilding = true;
            transform.SetParent(position);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Puts the character on the walkable ground, out of its building, telling the building;
        /// it walks on at once, or after a rest when isImmediately is false.
        /// </summary>
        public void PutCharacterToTerrain(bool isImmediately = false)
        {
            if (IsInBuilding)
            {
                LeaveBuilding(outBuildingAction);
                StopPlay();
            }
            NavMeshHit _hit;
            if (NavMesh.SamplePosition(transform.position, out _hit, 100, NavMesh.AllAreas))
            {
                transform.position = _hit.position;
            }
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
            CharacterAgent.enabled = true;
            if (moveEndAction != null) moveEndAction(isImmediately);
        }

        private void LeaveBuilding(Action<PartyCharacter> callback)
        {
            IsInBuilding = false;
            transform.SetParent(terrainParent);
            outBuildingAction = null;
            pickUpAction = null;
            if (callback != null) callback(this);
        }

        /// <summary>
        /// Ends the game the character plays in a building.
        /// </summary>
        public virtual void StopPlay()
        {
            AnimController.StopPlay();
        }

        #endregion

        #region Billboard

        /// <summary>
        /// Gives the character a goal building, shown once it stands still.
        /// </summary>
        public void SetBillBoard(PartyBuildingEnum building)
        {
            TargetType = building;
            if (!isMoving)
            {
                ShowBillBoard();
            }
        }

        /// <summary>
        /// Shows the goal building on the billboard.
        /// </summary>
        public void ShowBillBoard()
        {
            if (TargetType != PartyBuildingEnum.None)
            {
                if (BillBoard.CurrentTexture == null)
                {
                    BillBoard.CurrentTexture = Singleton<PartySceneManager>.Instance.ShowCharacterTarget(TargetType);
                }
                BillBoard.gameObject.SetActive(canShowBillboard);
            }
        }

        /// <summary>
        /// Drops the goal and hides the billboard.
        /// </summary>
        public void HideBillBoard()
        {
            if (TargetType != PartyBuildingEnum.None)
            {
                TargetType = PartyBuildingEnum.None;
                BillBoard.gameObject.SetActive(false);
                if (hideTargetAction != null) hideTargetAction(this);
                BillBoard.CurrentTexture = null;
            }
        }

        /// <summary>
        /// Billboards are hidden while a building is entered.
        /// </summary>
        public void SetCanShowBillboard(bool canShow)
        {
            canShowBillboard = canShow;
            BillBoard.gameObject.SetActive(canShow && BillBoard.CurrentTexture != null);
        }

        #endregion

        #region Look

        /// <summary>
        /// Dresses the character; isDefault also makes it the outfit the character came with.
        /// </summary>
        public void ChangeCloth(PartyPlayerClothItem cloth, bool isDefault)
        {
            CurrentCloth = cloth.ClothType;
            if (isDefault)
            {
                DefaultCloth = cloth.ClothType;
            }
            if (cloth.Cloth != null)
            {
                Utility.ChangeCloth(AnimController.CharacterAnimator.transform, new Transform[] { cloth.Cloth.transform });
            }
            HatParent.gameObject.SetActive(!cloth.IsNeedHideHat);
        }

        /// <summary>
        /// Puts a copy of the hat on the head, in place of the one worn before.
        /// </summary>
        public void WearAHat(GameObject hatPrefab, Vector3 scale)
        {
            if (hat != null)
            {
                Destroy(hat);
            }
            hat = Utility.InstantiateGO(hatPrefab, HatParent, Vector3.zero);
            hat.transform.localScale = scale;
        }

        public void HideShadow()
        {
            Shadow.SetActive(false);
        }

        public void ShowShadow()
        {
            Shadow.SetActive(true);
        }

        public void PlayCheer()
        {
            AnimController.PlayCheer(true);
        }

        public void StopCheer()
        {
            AnimController.PlayCheer(false);
        }

        #endregion

        #region Drag

        /// <summary>
        /// The finger picks the character up, out of its building, while the party is under control.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            isDragging = Singleton<PartySceneManager>.Instance.CanControl;
            if (isDragging)
            {
                StopMove();
                CharacterAgent.enabled = false;
                if (IsInBuilding)
                {
                    LeaveBuilding(pickUpAction);
                }
                AnimController.PlayPickUp(true);
                dragDepth = Camera.main.WorldToScreenPoint(transform.position).z;
                if (pickUpCharacterAction != null) pickUpCharacterAction(this);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (isDragging)
            {
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, dragDepth));
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (isDragging)
            {
                isDragging = false;
                AnimController.PlayPickUp(false);
                if (dragCharacterEndAction != null) dragCharacterEndAction(this, eventData);
            }
        }

        #endregion
    }
}

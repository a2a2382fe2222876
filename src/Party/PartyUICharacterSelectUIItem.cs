/*
 * One selectable character card in a party UI list: Init spawns the character model under
 * CharacterParent and dresses it. Pointer events then either go to drag callbacks supplied by the
 * owner, for scrolling the list, or move the model itself. Dropping the model calls
 * SelectCharacter, which raycasts the drop point into the scene and asks PartySceneManager to
 * place the character on a building or at a scene point. At the same time a flip tween swaps
 * FrontImage for BackImage and flies SelectIcon onto the card. IsSelected blocks a second pick-up
 * until CharacterReturnToUI flips the card back. Init must run before any pointer event, since the
 * handlers use the spawned model.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Party
{
    public class PartyUICharacterSelectUIItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
    {

        #region Property
        /// <summary>
        /// Which character and cloth this card stands for; set once by Init and handed unchanged to
        /// PartySceneManager when the card is selected.
        /// </summary>
        public PartyPlayerOrderData.PlayerWithCloth PlayerClothData { get; private set; }
        /// <summary>
        /// True from the moment SelectCharacter starts until CharacterReturnToUI finishes its flip;
        /// while true, OnBeginDrag will not pick the character up.
        /// </summary>
        public bool IsSelected { get; protected set; }
        #endregion

        #region Public Field
        public GameObject FrontImage;
        public GameObject BackImage;
        public Transform CharacterParent;
        public Image SelectIcon;

        /// <summary>
        /// Read through the spawned model, so reading it before Init has run throws a
        /// NullReferenceException.
        /// </summary>
        public CharactersEnum CharacterType { get { return character.CharacterType; } }
        #endregion

        #region Private Field
        /// <summary>
        /// character object
        /// </summary>
        protected PartyUICharacterSelectUICharacter character;
        protected RectTransform characterTransform;

        /// <summary>
        /// Owner-supplied handlers used for list scrolling; any of them may be null, and each call
        /// site checks before invoking.
        /// </summary>
        private Action<PointerEventData> dragCharacterStart;
        private Action<PointerEventData> dragCharacter;
        private Action<PointerEventData> dragCharacterEnd;

        protected Action<PartyUICharacterSelectUIItem> selectEndCallback;

        /// <summary>
        /// mark drag character or not
        /// </summary>
        protected bool isDragCharacter;
        /// <summary>
        /// effect drag scale
        /// </summary>
        private float dragScale;
        /// <summary>
        /// mark drag
        /// </summary>
        protected bool isDrag;

        /// <summary>
        /// World-space anchor the select icon starts from before it slides back to its own local
        /// origin on the card.
        /// </summary>
        protected Transform selectIconFromPosition;
        #endregion

        #region Mono


        // Use this for initialization
        void Start()
        {


        }

        // Update is called once per frame
        void Update()
        {


        }

        #endregion

        #region Public Method
        /// <summary>
        /// init object
        /// </summary>
        /// <param name="player">player object prefab</param>
        public void Init(GameObject player, PartyPlayerOrderData.PlayerWithCloth playerData, Transform fromPosition, Action<PartyUICharacterSelectUIItem> callback)
        {
            selectIconFromPosition = fromPosition;
            PlayerClothData = playerData;
            selectEndCallback = callback;

            // The model is parented under CharacterParent, so resetting its anchoredPosition to
            // zero in OnEndDrag puts it back in the card.
            var character_go = Utility.InstantiateGO(player, CharacterParent);
            character = character_go.GetComponent<PartyUICharacterSelectUICharacter>();
            characterTransform = character_go.GetComponent<RectTransform>();
            PartyPlayerClothItem clothItem = Singleton<PartyCharacterClothManager>.Instance.GetUIClothItem(playerData.CharacterType, playerData.CharacterCloth);
            // With no matching UI cloth item the model keeps the look of the prefab.
            if (clothItem != null)
            {
                character.ChangeCloth(clothItem);
            }
        }
        /// <summary>
        /// set drag scale
        /// </summary>
        /// <param name="scale"></param>
        public void SetDragScale(float scale)
        {
            // Multiplies each pointer delta in OnDrag; left at its default 0, the model would not
            // follow the pointer. E.g. scale 0.5 and a 10-unit delta move the model 5 units.
            this.dragScale = scale;
        }
        public void SetDragCallback(Action<PointerEventData> dragStart, Action<PointerEventData> draging, Action<PointerEventData> dragEnd)
        {
            this.dragCharacterStart = dragStart;
            this.dragCharacter = draging;
            this.dragCharacterEnd = dragEnd;
        }


        public void OnPointerDown(PointerEventData eventData)
        {
            // Forwarded on every press, whether or not the press later becomes a character drag.
            if (dragCharacterStart != null) dragCharacterStart(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (dragCharacterEnd != null) dragCharacterEnd(eventData);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Decides once per drag who owns it. delta.y is compared signed, so only an upward
            // move at least as large as the horizontal one can pick up the character: delta (3, 5)
            // picks it up, while (3, -8) goes to the list.
            if (Mathf.Abs(eventData.delta.x) > eventData.delta.y)
            {
                //script item
                isDragCharacter = false;
            }
            else if (!IsSelected)
            {
                // A card that is already selected leaves isDragCharacter false, so its drag is
                // forwarded to the list callback in OnDrag.
                isDragCharacter = true;

                character.DragCharacterStart();

                if (Singleton<PartySceneManager>.Instance != null)
                {
                    Singleton<PartySceneManager>.Instance.ShowCurrentFocusBuildingPosition();
                }
            }
            // Stays true until OnEndDrag; OnPointerClick reads it.
            isDrag = true;
        }
        public void OnDrag(PointerEventData eventData)
        {
            // When no character is held and the list callback is null, the drag does nothing.
            if (!isDragCharacter && dragCharacter != null)
            {
                //script item
                dragCharacter(eventData);
            }
            else if (isDragCharacter)
            {
                // Moves the model within its parent by the scaled screen delta.
                characterTransform.anchoredPosition += eventData.delta * dragScale;
            }
        }
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (isDragCharacter)
            {
                //character item
                characterTransform.anchoredPosition = Vector2.zero;
                // The model is snapped home before SelectCharacter hides it, so it is in place
                // when CharacterReturnToUI shows it again.
                character.DragCharacterEnd();
                // The screen position at release decides where in the scene the character is
                // placed.
                SelectCharacter(eventData.position);

                if (Singleton<PartySceneManager>.Instance != null)
                {
                    Singleton<PartySceneManager>.Instance.HideCurrentFocusBuildingPosition();
                }
            }
            // Cleared in every case, so the next drag decides ownership afresh.
            isDragCharacter = false;
            isDrag = false;
        }

        /// <summary>
        /// Runs the card flip and the world placement side by side. The raycast and the
        /// PartySceneManager call happen at once, while the tween chain takes 0.2 + 0.2 + 0.5 = 0.9
        /// seconds before selectEndCallback fires with this card.
        /// </summary>
        public virtual void SelectCharacter(Vector2 screenPos, bool needSound = true)
        {
            //** Effect
            SelectIcon.gameObject.SetActive(false);
            // The icon starts hidden, half transparent and at double size; the last tween stage
            // brings it to full alpha and scale 1.
            SelectIcon.color = new Color(1, 1, 1, 0.5f);
            SelectIcon.transform.localScale = Vector3.one * 2;

            character.gameObject.SetActive(false);
            // Set before the tweens start, so a drag begun during the flip is already refused.
            IsSelected = true;
            // The front turns edge-on (90 degrees on Y), then the back starts edge-on and turns to
            // face the camera, so the swap happens while neither face is visible.
            FrontImage.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(() =>
            {
                FrontImage.SetActive(false);
                BackImage.transform.localEulerAngles = new Vector3(0, 90, 0);
                BackImage.SetActive(true);
                BackImage.transform.DOLocalRotate(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    // Placed at the anchor in world space, then tweened to local zero, so it
                    // slides from the anchor onto the card.
                    SelectIcon.transform.position = selectIconFromPosition.position;
                    SelectIcon.gameObject.SetActive(true);
                    SelectIcon.transform.DOLocalMove(Vector3.zero, 0.5f);
                    SelectIcon.DOFade(1, 0.5f);
                    SelectIcon.transform.DOScale(1, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
                    {
                        if (selectEndCallback != null) selectEndCallback(this);
                    });
                });
            });

            //** parepare
            PartyBuildingItem building = null;
            //raycast in the world
            Ray ray = Camera.main.ScreenPointToRay(screenPos);
            // RaycastAll returns every collider on the ray, not sorted by distance.
            var hits = Physics.RaycastAll(ray);
            //logic to find out where the character is draged to
            Vector3 worldPosition = Vector3.zero;
            // A building hit stops the search, but a terrain hit only records a position and keeps
            // looking, so a building anywhere in the hits wins. With neither, worldPosition stays
            // Vector3.zero and building stays null.
            foreach (var hit in hits)
            {
                // The placement point is the drop position pushed 0.9 of the camera distance into
                // the scene through the party camera, not the raycast hit point. E.g. a camera
                // distance of 20 gives a point 18 units deep.
                if (hit.collider.GetComponent<PartyBuildingItem>() != null)
                {
                    //if raycast is the building
                    worldPosition = Singleton<PartyCameraController>.Instance.MainCamera.ScreenToWorldPoint((Vector3)screenPos + Vector3.forward * Singleton<PartyCameraController>.Instance.CameraDistance * 0.9f);
                    building = hit.collider.GetComponent<PartyBuildingItem>();
                    break;
                }
                if (hit.collider.tag == TagsName.Terrain)
                {
                    worldPosition = Singleton<PartyCameraController>.Instance.MainCamera.ScreenToWorldPoint((Vector3)screenPos + Vector3.forward * Singleton<PartyCameraController>.Instance.CameraDistance * 0.9f);
                }
            }

            //** logic
            if (building != null)
            {
                Singleton<PartySceneManager>.Instance.AddCharacterToBuilding(PlayerClothData, building, worldPosition);
            }
            else
            {
                // Reached for terrain drops and for misses alike; a miss passes Vector3.zero.
                Singleton<PartySceneManager>.Instance.AddCharacter(PlayerClothData, worldPosition);
            }

            //sound
            if (needSound)
            {
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.角色更换);
            }
        }
        /// <summary>
        /// Same flip and icon animation as the drop version, but nothing is raycast and the
        /// character is added with no position.
        /// </summary>
        public virtual void SelectCharacter(bool needSound = true)
        {
            //** Effect
            SelectIcon.gameObject.SetActive(false);
            SelectIcon.color = new Color(1, 1, 1, 0.5f);
            SelectIcon.transform.localScale = Vector3.one * 2;

            character.gameObject.SetActive(false);
            IsSelected = true;
            FrontImage.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(() =>
            {
                FrontImage.SetActive(false);
                BackImage.transform.localEulerAngles = new Vector3(0, 90, 0);
                BackImage.SetActive(true);
                BackImage.transform.DOLocalRotate(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    SelectIcon.transform.position = selectIconFromPosition.position;
                    SelectIcon.gameObject.SetActive(true);
                    SelectIcon.transform.DOLocalMove(Vector3.zero, 0.5f);
                    SelectIcon.DOFade(1, 0.5f);
                    SelectIcon.transform.DOScale(1, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
                    {
                        if (selectEndCallback != null) selectEndCallback(this);
                    });
                });
            });

            //** logic
            Singleton<PartySceneManager>.Instance.AddCharacter(PlayerClothData);

            //sound
            if (needSound)
            {
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.角色更换);
            }
        }
        /// <summary>
        /// Reverses the selection flip. IsSelected clears and the model reappears only after both
        /// 0.2-second turns, so the card cannot be picked up for 0.4 seconds after the call.
        /// </summary>
        public void CharacterReturnToUI()
        {
            BackImage.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(() =>
            {
                BackImage.SetActive(false);
                FrontImage.transform.localEulerAngles = new Vector3(0, 90, 0);
                FrontImage.SetActive(true);
                FrontImage.transform.DOLocalRotate(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    this.IsSelected = false;
                    character.gameObject.SetActive(true);
                });
            });
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isDrag)
            {
            }
        }
        #endregion

        #region Private Method


        #endregion
    }
}

/*
 * Drives a single timed note button. After a 0.3 s delay, it shows the button and fills
 * ProgressImage over the given time. A tap, or an external ClickEffect call, grades the note as
 * Perfect or Good by how full that fill is, then reports ButtonType through the stored callback.
 * If the fill completes first, the button hides and may show a miss. The canClick flag from Init
 * decides whether the button takes taps or drags. Drags are not handled here; they are forwarded
 * to actions set by SetDragAction, which is how the slide items move this button as their handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;

namespace Party.Dance
{
    public class PartyDanceUIButtonItem : MonoBehaviour, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public PartyDanceButtonEnum ButtonType;

        public GameObject ButtonObject;
        public Image ProgressImage;
        public Image PerfectImage;
        public Image GoodImage;
        public Image MissImage;
        public ParticleSystem ShowButtonEffect;

        public Image DragEndImage;
        public Image ButtonImage;
        public ParticleSystem DisappearEffect;

        /// <summary>
        /// Set only when a drag begins on a drag-mode button. It gates the drag and end-drag
        /// forwarding, and blocks taps while a drag is running.
        /// </summary>
        private bool isDrag = false;
        private Action<PointerEventData> onDragStartAction;
        private Action<PointerEventData> onDragAction;
        private Action<PointerEventData> onDragEndAction;
        private Action missAction;
        /// <summary>
        /// True for tap buttons, false for drag handles; the two input paths exclude each other.
        /// </summary>
        private bool canClick;
        private bool hasInited;
        /// <summary>
        /// The first position this button had. Every Init moves it back there, because slide items
        /// move it during drags.
        /// </summary>
        private Vector3 originalPosition;
        private Action<PartyDanceButtonEnum> successCallback;
        /// <summary>
        /// Also decides whether the timeout shows a miss and whether ClickEffect plays
        /// DisappearEffect.
        /// </summary>
        private bool needShowEffect;
        private Material normalMaterial;
        private Material grayMaterial;


        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            // Tap buttons refuse drags, so isDrag stays false and every later drag event is
            // ignored.
            if (canClick) { return; }
            isDrag = true;
            if (onDragStartAction != null) { onDragStartAction(eventData); }
        }

        void IEndDragHandler.OnEndDrag(PointerEventData eventData)
        {
            if (isDrag)
            {
                isDrag = false;
                if (onDragEndAction != null) { onDragEndAction(eventData); }
            }
        }

        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            if (!isDrag) { return; }
            if (onDragAction != null) { onDragAction(eventData); }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (isDrag == true) { return; }
            if (!canClick) { return; }
            ClickEffect();
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Init(float buttonTime, Action<PartyDanceButtonEnum> clickCallback, bool needShowEffect = true, bool canClick = true)
        {
            if (!hasInited)
            {
                hasInited = true;
                originalPosition = transform.position;
                // Both materials are made once and reused by every later Init and InitDragEnd.
                normalMaterial = new Material(Shader.Find("UI/Default"));
                grayMaterial = new Material(Shader.Find("Talmenix/Gray"));
            }

            this.successCallback = clickCallback;
            this.needShowEffect = needShowEffect;
            this.canClick = canClick;
            ProgressImage.fillAmount = 0;
            transform.position = originalPosition;
            // The show coroutine runs on every Init; ProgressImage was set to 0 above so the fill
            // restarts from empty.
            StartCoroutine(DelayShowButton(buttonTime, needShowEffect));
            if (needShowEffect)
            {
                ShowButtonEffect.gameObject.SetActive(true);
                ShowButtonEffect.Play();
            }
            DragEndImage.gameObject.SetActive(false);
            //防止序列化的material也是常规的
            ButtonImage.material = normalMaterial;
            DisappearEffect.gameObject.SetActive(false);
        }

        private IEnumerator DelayShowButton(float buttonTime, bool needShowEffect = true)
        {
            yield return new WaitForSeconds(0.3f);
            ButtonObject.SetActive(true);
            // The linear fill from 0 to 1 is the note's timer. When it completes, the note has
            // been missed; the miss image appears only when needShowEffect is set.
            ProgressImage.DOFillAmount(1, buttonTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                ButtonObject.SetActive(false);
                if (needShowEffect)
                {
                    ShowMissImage();
                }
            });
        }

        public void InitDragEnd()
        {
            DragEndImage.gameObject.SetActive(true);
            ButtonImage.material = grayMaterial;
        }

        /// <summary>
        /// Fades in while scaling from 0 to 1.5 over 0.5 s, then fades out over 1 s and hides. The
        /// Good and Miss images follow the same steps, scaling to 0.5 and 1.
        /// </summary>
        public void ShowPrefectImage()
        {

            PerfectImage.rectTransform.localScale = Vector3.zero;
            PerfectImage.gameObject.SetActive(true);
            PerfectImage.color = new Color(1, 1, 1, 0);
            PerfectImage.rectTransform.DOScale(1.5f, 0.5f);
            PerfectImage.DOFade(1, 0.5f).OnComplete(() =>
            {
                PerfectImage.DOFade(0, 1f).OnComplete(() =>
                {
                    PerfectImage.gameObject.SetActive(false);
                });
            });

            SoundPlayManager.PlayEffectSound(PartyEffectSounds.按对音符);
        }

        public void ShowGoodImage()
        {
            GoodImage.rectTransform.localScale = Vector3.zero;
            GoodImage.gameObject.SetActive(true);
            GoodImage.color = new Color(1, 1, 1, 0);
            GoodImage.rectTransform.DOScale(0.5f, 0.5f);
            GoodImage.DOFade(1, 0.5f).OnComplete(() =>
            {
                GoodImage.DOFade(0, 1f).OnComplete(() =>
                {
                    GoodImage.gameObject.SetActive(false);
                });
            });
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.按对音符);
        }

        public void ShowMissImage()
        {
            MissImage.rectTransform.localScale = Vector3.zero;
            MissImage.gameObject.SetActive(true);
            MissImage.color = new Color(1, 1, 1, 0);
            MissImage.rectTransform.DOScale(1, 0.5f);
            MissImage.DOFade(1, 0.5f).OnComplete(() =>
            {
                MissImage.DOFade(0, 1f).OnComplete(() =>
                {
                    MissImage.gameObject.SetActive(false);
                });
            });

            // A miss also notifies any action registered through SetMissingAction.
            if (missAction != null)
            {
                missAction();
            }

            SoundPlayManager.PlayEffectSound(PartyEffectSounds.错过音符);
        }

        /// <summary>
        /// Killing the fill tween also stops its completion handler, so no miss is shown.
        /// </summary>
        public void ShowNothing()
        {
            ButtonObject.SetActive(false);
            ProgressImage.DOKill();
        }

        /// <summary>
        /// Passing nulls detaches the drag input; the slide items do this after success or timeout.
        /// </summary>
        public void SetDragAction(Action<PointerEventData> dragStartAction, Action<PointerEventData> dragingAction, Action<PointerEventData> dragEndAction)
        {
            onDragStartAction = dragStartAction;
            onDragAction = dragingAction;
            onDragEndAction = dragEndAction;
        }

        public void SetMissingAction(Action action)
        {
            missAction = action;
        }

        public void ClickEffect(bool canSendAction = true)
        {
            // A fill of 0.25 or less means the note was hit in the first quarter of its time. With
            // buttonTime 2 s, a hit 0.4 s after the button appears gives a fill of 0.2, which is
            // graded Perfect.
            if (ProgressImage.fillAmount <= 0.25f)
            {
                ShowPrefectImage();
            }
            else
            {
                ShowGoodImage();
            }
            // Passing canSendAction false shows the grade without notifying the callback.
            if (successCallback != null && canSendAction)
            {
                successCallback(this.ButtonType);
            }

            // DOKill does not complete the tween, so its completion handler cannot later hide the
            // button and show a miss.
            ProgressImage.DOKill();
            ButtonObject.SetActive(false);
            if (needShowEffect)
            {
                DisappearEffect.gameObject.SetActive(true);
                DisappearEffect.Play();
            }
        }
    }
}

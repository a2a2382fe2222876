/*
 * Runs one straight slide note: a handle is dragged from one button toward the other, and
 * SliderImage's fill shows the distance that is left. Init picks the direction. If isReverse is
 * set, DragEnd becomes the handle and DragStart becomes the gray target, and the body is turned
 * 180 degrees. The handle's drag events go to ItemOnDrag and ItemDragEnd, which either finish the
 * note through DragStart.ClickEffect or reset the handle. ItemProgress shows a miss on the handle
 * after the given time, unless a successful drag has stopped it.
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
    public class PartyDanceUIButtonDragItem : MonoBehaviour
    {
        public PartyDanceButtonEnum ButtonType;

        public RectTransform ItemTransfrom;
        public Image SliderImage;

        public PartyDanceUIButtonItem DragStart;
        public PartyDanceUIButtonItem DragEnd;
        public RectTransform DragStartTransfrom;
        public RectTransform DragEndTransfrom;
        public GameObject SlideObject;
        public ParticleSystem ShowEffect;
        public ParticleSystem DisappearEffect;
        /// <summary>
        /// World-space vector from the handle's button to the target button.
        /// </summary>
        private Vector2 distance;
        /// <summary>
        /// The transform actually moved by drags: DragStartTransfrom normally, DragEndTransfrom
        /// when reversed.
        /// </summary>
        private RectTransform dragStart;
        private Coroutine itemCoroutine;


        /// <summary>
        /// Captured on the first Init only, so the reversed rotation is always measured from it and
        /// does not pile up over repeated Init calls.
        /// </summary>
        private Vector3 originalAngle;
        private bool hasInited;
        private Vector3 startPosition;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Init(bool isReverse, float time, Action<PartyDanceButtonEnum> clickback)
        {
            if (!hasInited)
            {
                hasInited = true;
                originalAngle = transform.localEulerAngles;
            }

            DragStart.Init(time, (type) =>
            {

                if (clickback != null) { clickback(ButtonType); }

            }, false, false);
            DragEnd.Init(time, null, false, false);

            if (!isReverse)
            {
                ItemTransfrom.anchoredPosition = DragStartTransfrom.anchoredPosition;
                DragStart.SetDragAction(ItemDragStart, ItemOnDrag, ItemDragEnd);
                DragEnd.InitDragEnd();
                distance = DragEnd.transform.position - DragStart.transform.position;
                dragStart = DragStartTransfrom;
                ItemTransfrom.localEulerAngles = originalAngle;

                DisappearEffect.transform.position = DragEnd.transform.position;
                ShowEffect.transform.position = DragStart.transform.position;

            }
            else
            {
                // Reversed mode swaps the roles of the two buttons. Both the effects and the
                // handle start from DragEnd instead.
                ItemTransfrom.anchoredPosition = DragEndTransfrom.anchoredPosition;
                DragEnd.SetDragAction(ItemDragStart, ItemOnDrag, ItemDragEnd);
                DragStart.InitDragEnd();
                distance = DragStart.transform.position - DragEnd.transform.position;
                dragStart = DragEndTransfrom;
                ItemTransfrom.localEulerAngles = originalAngle + new Vector3(0, 0, 180);

                DisappearEffect.transform.position = DragStart.transform.position;
                ShowEffect.transform.position = DragEnd.transform.position;
            }
            DisappearEffect.gameObject.SetActive(false);
            ShowEffect.gameObject.SetActive(true);

            ShowEffect.Play();
            // Captured after both buttons' Init calls have moved them back to their first recorded
            // positions.
            startPosition = dragStart.position;
            StartCoroutine(DelayShowButton());
            SliderImage.fillAmount = 1;
            itemCoroutine = StartCoroutine(ItemProgress(time));
        }

        private IEnumerator DelayShowButton()
        {
            yield return new WaitForSeconds(0.3f);
            SlideObject.SetActive(true);
        }

        private void ItemDragStart(PointerEventData eventData)
        {
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.滑动音符);
        }

        private void ItemOnDrag(PointerEventData eventData)
        {
            Vector3 point;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(dragStart, eventData.position, eventData.pressEventCamera, out point);
            Vector2 dragDistance = point - startPosition;
            // Dividing the dot product twice by the length gives the fraction of the segment
            // covered. On a segment 200 units long, dragging 50 units along it gives 0.25, so the
            // fill becomes 0.75.
            float finalValue = Vector2.Dot(dragDistance, distance);
            finalValue = finalValue / distance.magnitude;
            SliderImage.fillAmount = 1 - (finalValue / distance.magnitude);

            // Image clamps the fill to [0, 1], so a backward drag leaves the handle at its start
            // and an overshoot stops it at the target.
            dragDistance = (1 - SliderImage.fillAmount) * distance;
            dragStart.position = startPosition + new Vector3(dragDistance.x, dragDistance.y, 0);
            // The success threshold is 10% remaining while dragging. The grade and callback always
            // come from DragStart, even in reversed mode.
            if (SliderImage.fillAmount < 0.1f)
            {
                DragStart.ClickEffect();
                DragEnd.ButtonObject.SetActive(false);
                SlideObject.SetActive(false);
                StopCoroutine(itemCoroutine);
                DragStart.SetDragAction(null, null, null);
                DragEnd.SetDragAction(null, null, null);
                DisappearEffect.gameObject.SetActive(true);
                DisappearEffect.Play();
            }
        }

        private void ItemDragEnd(PointerEventData eventData)
        {
            // A release succeeds with up to 15% remaining; otherwise the fill and handle snap
            // back.
            if (SliderImage.fillAmount < 0.15f)
            {
                DragStart.ClickEffect();
                DragEnd.ButtonObject.SetActive(false);
                SlideObject.SetActive(false);
                StopCoroutine(itemCoroutine);
                DragStart.SetDragAction(null, null, null);
                DragEnd.SetDragAction(null, null, null);
                DisappearEffect.gameObject.SetActive(true);
                DisappearEffect.Play();
            }
            else
            {
                SliderImage.fillAmount = 1f;
                dragStart.position = startPosition;
            }
        }

        private IEnumerator ItemProgress(float time)
        {
            yield return new WaitForSeconds(time);
            SlideObject.SetActive(false);
            // The miss image is shown on the PartyDanceUIButtonItem attached to the handle
            // transform, so that component must be present there.
            dragStart.GetComponent<PartyDanceUIButtonItem>().ShowMissImage();
            DragStart.SetDragAction(null, null, null);
            DragEnd.SetDragAction(null, null, null);
            DisappearEffect.gameObject.SetActive(true);
            DisappearEffect.Play();
        }
    }

}

/*
 * Runs one slide note whose handle is dragged along a path of several straight segments, from the
 * DragStart button toward the DragEnd button. Init wires DragStart's drag events to ItemDragStart,
 * ItemOnDrag and ItemDragEnd, and starts a timeout coroutine. Each drag step projects the pointer
 * onto the current segment, moves the handle and lowers SliderImage's fill. When the fill drops
 * below 0.05 during the drag or at release, the note succeeds: it is graded through
 * DragStart.ClickEffect, the timeout is stopped and the drag handlers are cleared. Start must
 * build the cumulative segment lengths before any drag is handled.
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
    public class PartyDanceUIButtonCircleDragItem : MonoBehaviour
    {
        /// <summary>
        /// Passed to the click callback on success, in place of either inner button's own type.
        /// </summary>
        public PartyDanceButtonEnum ButtonType;
        public Image SliderImage;
        public PartyDanceUIButtonItem DragStart;
        public PartyDanceUIButtonItem DragEnd;
        public RectTransform DragStartTransfrom;
        public RectTransform DragEndTransfrom;
        /// <summary>
        /// Ordered corners of the path; segment i runs from PathPoints[i] to PathPoints[i + 1], so
        /// at least two points are needed.
        /// </summary>
        public List<RectTransform> PathPoints;
        public GameObject SlideObject;
        public ParticleSystem StartShowEffect;
        public ParticleSystem EndShowEffect;
        public ParticleSystem DisappearEffect;
        /// <summary>
        /// World-space vector of the current segment, used as the projection axis for drags.
        /// </summary>
        private Vector2 distance;
        private Coroutine itemCoroutine;
        private float totalLength;
        private float currentLength;
        /// <summary>
        /// Index of the segment the handle is currently on.
        /// </summary>
        private int dragIndex;
        /// <summary>
        /// Cumulative path length at the end of each segment; clipLength[i] is the distance from
        /// the first point to PathPoints[i + 1].
        /// </summary>
        private List<float> clipLength;
        private Vector3 startPosition;


        // Use this for initialization
        void Start()
        {
            // With two segments of 100 and 50 units, clipLength becomes [100, 150] and totalLength
            // becomes 150.
            clipLength = new List<float>();
            totalLength = 0;
            float clipPieceLength = 0;
            for (int i = 0; i < PathPoints.Count - 1; i++)
            {
                clipPieceLength = Vector3.Distance(PathPoints[i + 1].position, PathPoints[i].position);
                totalLength += clipPieceLength;
                clipLength.Add(totalLength);
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Init(float time, Action<PartyDanceButtonEnum> clickCallback)
        {
            DragStart.SetDragAction(ItemDragStart, ItemOnDrag, ItemDragEnd);
            currentLength = 0;
            dragIndex = 0;
            distance = PathPoints[1].position - PathPoints[0].position;
            SliderImage.fillAmount = 1;

            // Passing canClick false makes DragStart accept drags and ignore taps. Passing
            // needShowEffect false makes its timeout only hide it, so the miss is shown by
            // ItemProgress here.
            DragStart.Init(time, (type) =>
            {

                if (clickCallback != null)
                {
                    clickCallback(ButtonType);
                }
            }, false, false);

            // DragEnd gets no callback and is only shown as the gray target.
            DragEnd.Init(time, null, false, false);
            DragEnd.InitDragEnd();

            DisappearEffect.transform.position = DragEnd.transform.position;
            StartShowEffect.transform.position = DragStart.transform.position;
            EndShowEffect.transform.position = DragEnd.transform.position;

            DisappearEffect.gameObject.SetActive(false);
            StartShowEffect.gameObject.SetActive(true);
            EndShowEffect.gameObject.SetActive(true);


            EndShowEffect.Play();
            StartShowEffect.Play();
            // SlideObject appears after the same 0.3 s delay the buttons wait before showing
            // themselves.
            StartCoroutine(DelayShowButton());

            // Kept so that a completed drag can stop the timeout before it shows a miss.
            itemCoroutine = StartCoroutine(ItemProgress(time));
            // Read after DragStart.Init has moved the button back to its first recorded position,
            // so a failed drag returns it there.
            startPosition = DragStart.transform.position;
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
            RectTransformUtility.ScreenPointToWorldPointInRectangle(DragStartTransfrom, eventData.position, eventData.pressEventCamera, out point);
            Vector2 dragDistance = point - PathPoints[dragIndex].position;

            // The scalar projection onto the segment gives the distance travelled along it; for a
            // segment of (100, 0) and an offset of (60, 30), the result is 60.
            float finalValue = Vector2.Dot(dragDistance, distance);
            finalValue = finalValue / distance.magnitude;
            // Clamps the handle to the end of the current segment, so a single drag step can never
            // skip into the next segment.
            if (finalValue + currentLength > clipLength[dragIndex])
            {
                finalValue = clipLength[dragIndex] - currentLength;
            }
            // Pointer positions behind the segment's start are ignored, and the handle stays where
            // it was.
            if (finalValue < 0)
            {
                return;
            }
            // The fill is the remaining fraction of the path minus 2% of the previous fill. With
            // currentLength 0, finalValue 60, totalLength 150 and fill 1, this gives 1 - 0.4 -
            // 0.02 = 0.58. Image clamps the result to [0, 1].
            SliderImage.fillAmount = 1 - ((finalValue + currentLength) / totalLength) - 0.02f * SliderImage.fillAmount;

            // On success, the grade and callback come from DragStart.ClickEffect. Clearing both
            // buttons' drag actions makes any later drag events do nothing.
            if (SliderImage.fillAmount < 0.05f)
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

            // Turns the clamped scalar back into a vector along the segment, so the handle stays
            // on the path line.
            dragDistance = (finalValue / distance.magnitude) * distance;
            DragStart.transform.position = PathPoints[dragIndex].position + new Vector3(dragDistance.x, dragDistance.y, 0);

            // Because finalValue was clamped, currentLength becomes exactly the cumulative length
            // of the finished segment. The guard keeps PathPoints[dragIndex + 1] in range on the
            // last segment.
            if (dragIndex < clipLength.Count - 1 && finalValue + currentLength >= clipLength[dragIndex])
            {
                dragIndex++;
                currentLength += finalValue;
                distance = PathPoints[dragIndex + 1].position - PathPoints[dragIndex].position;
            }
        }

        private void ItemDragEnd(PointerEventData eventData)
        {
            if (SliderImage.fillAmount < 0.05f)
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
                // A failed release resets progress to the first segment and puts the handle back
                // at its start.
                SliderImage.fillAmount = 1f;
                currentLength = 0;
                dragIndex = 0;
                distance = PathPoints[1].position - PathPoints[0].position;
                DragStart.transform.position = startPosition;
            }
        }

        /// <summary>
        /// Fires only if no successful drag has stopped it first.
        /// </summary>
        private IEnumerator ItemProgress(float time)
        {
            yield return new WaitForSeconds(time);
            SlideObject.SetActive(false);
            DragStart.ShowMissImage();
            DisappearEffect.gameObject.SetActive(true);
            DisappearEffect.Play();
        }
    }

}

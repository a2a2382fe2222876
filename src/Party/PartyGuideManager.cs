/*
 * A scene-wide singleton that shows and hides a guide finger and a highlight mask. Each Show
 * method activates the finger and hands the positions to PartyGuideFinger, while the mask is shown
 * separately through ShowMask.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Party
{
    public class PartyGuideManager : Singleton<PartyGuideManager>
    {
        public PartyGuideFinger GuideFunger;

        public Image MaskImage;

        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// 在某个位置显示一个点击提示
        /// </summary>
        /// <param name="position"></param>
        public void ShowClickGuide(Vector3 position)
        {
            GuideFunger.gameObject.SetActive(true);
            GuideFunger.GuideClick(position);
        }

        public void ShowDragGuide(Vector3 fromPos, Vector3 toPos)
        {
            GuideFunger.gameObject.SetActive(true);
            GuideFunger.GuideDrag(fromPos, toPos);
        }

        public void ShowDanceDragGuide(Vector3 fromPos, Vector3 toPos)
        {
            GuideFunger.gameObject.SetActive(true);
            GuideFunger.GuideDanceDrag(fromPos, toPos);
        }

        public void ShowDanceCircleDragGuide(List<Vector3> path)
        {
            GuideFunger.gameObject.SetActive(true);
            GuideFunger.GuideDanceCircleDrag(path);
        }

        public void HideGuide()
        {
            // Hides both the finger and the mask, ending any guide in one call.
            GuideFunger.gameObject.SetActive(false);
            MaskImage.gameObject.SetActive(false);
        }

        public void ShowMask(Vector3 position, Vector2 size)
        {
            MaskImage.gameObject.SetActive(true);
            // The position is set through rectTransform.position, so callers pass world positions
            // such as the positions of button transforms.
            MaskImage.rectTransform.position = position;
            MaskImage.rectTransform.sizeDelta = size;
        }
    }
}

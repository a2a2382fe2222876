/*
 * Base for a floating 3D shelf panel. OnitialUiData scales the panel in and hides it when there
 * are no shelves. The tween then shows the spotlight and starts an endless bob. CompareString
 * marks a clicked item once. With more than three shelves, Update scrolls them in a loop.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
namespace Shopping
{
    public class Base3DSlider : MonoBehaviour
    {
        //货架个数，根据gData的储存数据判断
        public int m_length;
        //聚光灯特效
        public GameObject m_effect;
        //货架点击回调数据列表
        public List<ItemCallBack> m_itemCallBack;
        //货架列表
        public List<RectTransform> m_defaultItem;
        //货架上指示三角形
        public List<Image> m_targetImage;
        //每个饮料的UI模式管理
        protected UIImageManger m_uiManager;
        /// <summary>
        /// Update scrolls only while this is true; nothing in this class sets it.
        /// </summary>
        protected bool m_hasOnitial;
        private RectTransform m_rectTransform;
        public virtual void Start()
        {
            m_rectTransform = GetComponent<RectTransform>();
        }
        public void OnDisable()
        {
            m_effect.SetActive(true);
        }
        /// <summary>
        /// The scale-in tween starts before the length check, so it is already running when a panel
        /// with no shelves is hidden.
        /// </summary>
        public virtual void OnitialUiData(GDataManager m_data, UIImageManger m_uiManager)
        {
            this.m_uiManager = m_uiManager;
            ScaleUi();
            var m_scaleButtons = transform.GetComponentsInChildren<ButtonScaleUGUI>();
            for (int i = 0; i < m_scaleButtons.Length; i++)
            {
                m_scaleButtons[i].enabled = false;
            }
            if (m_length <= 0)
            {
                transform.gameObject.SetActive(false);
                return;
            }

        }
        //货架缩放动效以及聚光灯的变化
        protected void ScaleUi()
        {
            // Scales to 1 over 0.35 seconds with overshoot, then bobs endlessly by 0.05 units
            // around the height read at completion.
            transform.DOScale(1f, 0.35f).SetEase(Ease.OutBack).OnComplete(
                delegate ()
                {
                    m_effect.SetActive(true);
                    float y = m_rectTransform.anchoredPosition.y;
                    //上下浮动
                    m_rectTransform.DOAnchorPosY(y + 0.05f, 0.3f).SetLoops(-1, LoopType.Yoyo);
                }
            );
        }
        //如果点击饮料名称后又刷新出三个货架导致名字字符串重复，删除第一个，点击第二个得到名字
        public virtual bool CompareString(string name)
        {
            // Clears the matched parent's name so the same item cannot match again, and shows that
            // parent's second child; a null name never matches.
            for (int i = 0; i < m_targetImage.Count; i++)
            {
                if (m_targetImage[i].transform.parent.name == name && name != null)
                {
                    m_targetImage[i].transform.parent.name = null;
                    m_targetImage[i].transform.parent.GetChild(1).gameObject.SetActive(true);
                    return true;
                }
            }
            return false;
        }
        public virtual void Update()
        {
            if (m_hasOnitial == true)
            {
                // Shelves move left at 1 unit per second and wrap after x = -0.645; with m_length
                // 5 they reappear at 1.31 × 4 + 0.645 = 5.885.
                if (m_length > 3)
                {
                    for (int i = 0; i < m_length; i++)
                    {
                        m_defaultItem[i].anchoredPosition += new Vector2(Time.deltaTime * -1f, 0);
                        if (m_defaultItem[i].anchoredPosition.x < -0.645f)
                        {
                            m_defaultItem[i].anchoredPosition = new Vector2(1.31f * (m_length - 1) + 0.645f, m_defaultItem[i].anchoredPosition.y);
                        }
                    }

                }
            }
        }
    }
}

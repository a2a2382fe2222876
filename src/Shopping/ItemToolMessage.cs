/*
 * Shows a row of identical tool pictures and ticks them off one at a time. OnEnable resets the
 * counter and fills the first targetNum Images with the sprite indexed by m_fruitType. CheckIsTrue
 * turns on the next tick and returns true only on the call that reaches targetNum. OnDisable hides
 * every tick mark.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shopping
{
    public class ItemToolMessage : MonoBehaviour
    {
        public int index;
        public int targetNum;
        public ToyType m_fruitType;
        public Image[] m_spriteList;
        public RectTransform m_parent;
        public void OnEnable()
        {
            // The parent's anchored x is cached here for the edge test in CheckIsTrue.
            m_parent = transform.parent.GetComponent<RectTransform>();
            index = 0;
            for (int i = 0; i < targetNum; i++)
            {
                // In the PartyTypeEnum.正片 mode the pictures are drawn 1.28 times larger.
                if (Singleton<SubSceneManager>.Instance.m_currentPartyTypeNum == PartyTypeEnum.正片)
                {
                    m_spriteList[i].gameObject.transform.localScale = Vector3.one * 1.28f;
                }
                m_spriteList[i].gameObject.SetActive(true);

                m_spriteList[i].sprite = Singleton<SubSceneManager>.Instance.m_imageManager.m_toolSprite[(int)m_fruitType];
            }
        }
        public bool CheckIsTrue()
        {
            if (index >= targetNum)
            {
                return false;
            }
            m_spriteList[index++].transform.GetChild(0).gameObject.SetActive(true);
            // This edge test uses 300 as its right bound instead of 340, so at x = 320 the tick's
            // inner child is hidden here but would stay visible in the decoration row.
            if (m_parent.anchoredPosition.x <= 45f || m_parent.anchoredPosition.x >= 300)
            {
                m_spriteList[index - 1].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            if (index >= targetNum)
            {
                return true;
            }

            return false;
        }
        public void OnDisable()
        {
            gameObject.SetActive(false);
            for (int i = 0; i < m_spriteList.Length; i++)
            {
                m_spriteList[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}

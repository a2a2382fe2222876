/*
 * Shows a row of identical decoration pictures and ticks them off one at a time. OnEnable resets
 * the counter and gives the first targetNum Images the sprite indexed by m_fruitType. CheckIsTrue
 * turns on the next tick and returns true only on the call that reaches targetNum. OnDisable hides
 * every tick mark, so a reactivated row starts clear.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shopping
{
    public class DecorateMessages : MonoBehaviour
    {
        public int index;
        public int targetNum;
        public DecorateType m_fruitType;
        public Image[] m_spriteList;
        public RectTransform m_parent;
        public void OnEnable()
        {
            // The parent's anchored x is read in CheckIsTrue, so the parent must carry a
            // RectTransform.
            m_parent = transform.parent.GetComponent<RectTransform>();
            index = 0;
            for (int i = 0; i < targetNum; i++)
            {
                m_spriteList[i].gameObject.SetActive(true);
                m_spriteList[i].sprite = Singleton<SubSceneManager>.Instance.m_imageManager.m_decorateSprite[(int)m_fruitType];
            }

        }
        public bool CheckIsTrue()
        {
            // Each call ticks the next picture; a call after the count is reached ticks nothing.
            if (index >= targetNum)
            {
                return false;
            }
            m_spriteList[index++].transform.GetChild(0).gameObject.SetActive(true);
            // Near either edge, with x at most 45 or at least 340, the tick's own first child is
            // hidden; at x = 200 it stays visible.
            if (m_parent.anchoredPosition.x <= 45f || m_parent.anchoredPosition.x >= 340)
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

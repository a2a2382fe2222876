/*
 * Shows a row of fruit pictures for weighing and ticks them off one at a time. OnEnable resets the
 * counter, then shows and fills the first targetNum Images. CheckIsTrue turns on the next tick
 * mark and returns true only on the call that reaches targetNum. OnDisable hides the Images and
 * their ticks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shopping
{
    public class WeightMessage : MonoBehaviour
    {

        public int index;
        public int targetNum;
        public FruitType m_fruitType;
        public Image[] m_spriteList;
        public void OnEnable()
        {
            index = 0;
            for (int i = 0; i < targetNum; i++)
            {
                m_spriteList[i].gameObject.SetActive(true);
                m_spriteList[i].enabled = true;
                // The sprite is taken from the same fruit sprite array by the enum's integer
                // value.
                m_spriteList[i].sprite = Singleton<SubSceneManager>.Instance.m_imageManager.m_fruitSprite[(int)m_fruitType];
            }

        }
        public bool CheckIsTrue()
        {
            if (index >= targetNum)
            {
                return false;
            }
            // Ticking here plays no sound and has no edge test.
            m_spriteList[index++].transform.GetChild(0).gameObject.SetActive(true);
            if (index >= targetNum)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unlike the other rows, this turns off the Image components but not the node itself;
        /// OnEnable turns the Images back on.
        /// </summary>
        public void OnDisable()
        {
            for (int i = 0; i < m_spriteList.Length; i++)
            {
                m_spriteList[i].enabled = false;
                m_spriteList[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}

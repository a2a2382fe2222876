/*
 * Shows a row of identical fruit pictures and ticks them off with a sound. OnEnable resets the
 * counter and fills the first targetNum Images. CheckIsTrue ticks the next one and returns true
 * only when the count is reached. OnDisable clears all tick marks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shopping
{
    public class ItemMessage : MonoBehaviour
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
                // The sprite is picked by the enum's integer value, so m_fruitSprite needs an
                // entry at every index that gets used.
                m_spriteList[i].sprite = Singleton<SubSceneManager>.Instance.m_imageManager.m_fruitSprite[(int)m_fruitType];
            }
            
        }
        public bool CheckIsTrue()
        {
            // Every call uses up one picture; once every picture is ticked a call ticks nothing.
            if (index >= targetNum)
            {
                return false;
            }
            // Each picture's first child is treated as its tick mark.
            m_spriteList[index++].transform.GetChild(0).gameObject.SetActive(true);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.正确水果打勾);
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

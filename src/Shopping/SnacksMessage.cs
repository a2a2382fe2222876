/*
 * Shows a row of identical snack pictures and ticks them off one at a time. OnEnable resets the
 * counter and fills the first targetNum Images. CheckIsTrue plays a sound, ticks the next picture
 * and returns true only when targetNum is reached. OnDisable clears every tick mark.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shopping
{
    public class SnacksMessage : MonoBehaviour
    {
        public int index;
        public int targetNum;
        public SnackType m_fruitType;
        public Image[] m_spriteList;
        public void OnEnable()
        {
            index = 0;
            for (int i = 0; i < targetNum; i++)
            {
                m_spriteList[i].gameObject.SetActive(true);
                m_spriteList[i].sprite = Singleton<SubSceneManager>.Instance.m_imageManager.m_snackSprite[(int)m_fruitType];
            }

        }
        public bool CheckIsTrue()
        {
            if (index >= targetNum)
            {
                return false;
            }
            // The sound plays before the tick is shown, and only when a picture is left to tick.
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.正确水果打勾);
            m_spriteList[index++].transform.GetChild(0).gameObject.SetActive(true);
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

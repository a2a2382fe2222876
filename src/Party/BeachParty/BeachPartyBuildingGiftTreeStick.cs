/*
 * A stick for one character type, which the gift tree finds by CharacterType and shows or hides.
 * ShowStick and HideStick switch the animator, the collider and the object together, so a hidden
 * stick neither animates nor collides. The two sound methods play a shared swing effect, or a
 * per-type clip on the stick's own audio source.
 */
using PartyAudioEnum;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingGiftTreeStick : MonoBehaviour
    {
        /// <summary>
        /// 对应角色类型
        /// </summary>
        public CharactersEnum CharacterType;
        /// <summary>
        /// 棒子动画师
        /// </summary>
        public Animator StickAnimator;

        /// <summary>
        /// 棒子碰撞体
        /// </summary>
        public DynamicBoneCollider StickTrigger;


        public AudioSource CharacterAudioSource;
        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// 显示棒子
        /// </summary>
        public void ShowStick()
        {
            StickAnimator.enabled = true;
            StickTrigger.enabled = true;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 隐藏棒子
        /// </summary>
        public void HideStick()
        {
            StickAnimator.enabled = false;
            StickTrigger.enabled = false;
            gameObject.SetActive(false);
        }

        private void PlaySound()
        {
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.挥棒子);
        }

        private void PlayCharacterSound()
        {
            // Chooses the clip by CharacterType. A type not listed keeps the clip set by the
            // previous call.
            switch (CharacterType)
            {
                case CharactersEnum.奇奇:
                    CharacterAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.奇奇敲礼物);
                    break;
                case CharactersEnum.妙妙:
                    CharacterAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.妙妙敲礼物);
                    break;
                case CharactersEnum.兔子:
                    CharacterAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.兔子敲礼物);
                    break;
                case CharactersEnum.狐狸:
                    CharacterAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.狐狸敲礼物);
                    break;
                case CharactersEnum.蜂猴:
                    CharacterAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.蜂猴敲礼物);
                    break;
                case CharactersEnum.长颈鹿:
                    CharacterAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.长颈鹿敲礼物);
                    break;
            }
            // Looping is turned off, so the clip plays once per call.
            CharacterAudioSource.loop = false;
            CharacterAudioSource.Play();
        }
    }
}

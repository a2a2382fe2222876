/*
 * Wraps one dancing character: it forwards dance, miss, end and show requests to its animator
 * controller, swaps its outfit while hiding face or hat parts, and attaches effect copies to both
 * hands. A miss stops the dance and schedules PlayDance by name through Invoke three seconds
 * later. StopDance, PlayEnd and any later accepted miss cancel that pending call, so at most one
 * resume is waiting. Init must run before any animation call, because the controller needs the
 * hash table.
 */
using UnityEngine;
using System.Collections.Generic;
using SavingData;

namespace Party.Dance
{
    /// <summary>
    /// 跳舞用的角色
    /// </summary>
    public class PartyDanceCharacter : MonoBehaviour
    {
        /// <summary>
        /// 角色動畫控制
        /// </summary>
        public PartyDanceCharacterAnimatorController CharacterAnimator;

        /// <summary>
        /// 角色類別
        /// </summary>
        public CharactersEnum CharacterType;

        /// <summary>
        /// 需要隱藏的衣服物件(類似臉等)
        /// </summary>
        public GameObject[] HideClothObjects;

        /// <summary>
        /// 帽子物件
        /// </summary>
        public GameObject[] HatObject;

        /// <summary>
        /// 角色左手transform
        /// </summary>
        public Transform LeftHand;
        /// <summary>
        /// 角色右手transform
        /// </summary>
        public Transform RightHand;

        /// <summary>
        /// Holds the two hand effects from the latest CreateEffect call; each call starts a new
        /// list.
        /// </summary>
        private List<PartyDanceEffect> danceEffects;
        /// <summary>
        /// Time of the last accepted miss. It starts at 0, so while Time.time is 0.5 or less every
        /// miss is ignored.
        /// </summary>
        private float lastMissTime;

        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="hash"></param>
        public void Init(PartyDanceCharacterAnimatorHash hash)
        {
            CharacterAnimator.Init(hash);
        }

        /// <summary>
        /// 觸發跳舞
        /// </summary>
        public void PlayDance()
        {
            CharacterAnimator.PlayDance();
        }

        /// <summary>
        /// 停止跳舞
        /// </summary>

        public void StopDance()
        {
            // A pending resume from PlayMiss would start the dance again.
            CancelInvoke("PlayDance");
            CharacterAnimator.StopDance();
        }

        /// <summary>
        /// 觸發結束動畫
        /// </summary>
        public void PlayEnd()
        {
            // Cancels the same pending call as StopDance, so a scheduled resume cannot restart the
            // dance loop over the end animation.
            CancelInvoke("PlayDance");
            CharacterAnimator.StopDance();
            CharacterAnimator.PlayEnd();
        }

        /// <summary>
        /// 錯誤動畫
        /// </summary>
        public void PlayMiss()
        {
            // Misses closer than 0.5 seconds to the last accepted one are dropped: for misses at
            // 10.0, 10.3 and 10.7, the first and third are accepted and dancing resumes at 13.7.
            if (Time.time - lastMissTime > 0.5f)
            {
                lastMissTime = Time.time;
                CancelInvoke("PlayDance");
                CharacterAnimator.PlayMiss();
                // Dancing resumes 3 seconds after the last accepted miss, unless the dance is
                // stopped or ended first.
                Invoke("PlayDance", 3);
            }
        }

        /// <summary>
        /// 展示動畫
        /// </summary>
        public void PlayShow()
        {
            CharacterAnimator.PlayShow();
        }

        /// <summary>
        /// 換衣服
        /// </summary>
        /// <param name="cloth"></param>
        public void ChangeCloth(PartyPlayerClothItem cloth)
        {
            // A cloth item with no Cloth object changes nothing, so face parts and hats stay as
            // they were.
            if (cloth.Cloth != null)
            {
                Utility.ChangeCloth(CharacterAnimator.transform, new Transform[] { cloth.Cloth.transform });
                for (int counter = 0; counter < HideClothObjects.Length; counter++)
                {
                    // Any replacement outfit hides these parts, whatever IsNeedHideHat says.
                    HideClothObjects[counter].SetActive(false);
                }

                // Hats are hidden or shown again for each outfit, so switching from a hat-hiding
                // outfit to another one brings them back.
                if (cloth.IsNeedHideHat)
                {
                    if (HatObject.Length > 0)
                    {
                        for (int counter = 0; counter < HatObject.Length; counter++)
                        {
                            HatObject[counter].SetActive(false);
                        }
                    }
                }
                else if (HatObject.Length > 0)
                {
                    for (int counter = 0; counter < HatObject.Length; counter++)
                    {
                        HatObject[counter].SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 創建舞蹈特效
        /// </summary>
        /// <param name="effect"></param>
        public void CreateEffect(PartyDanceEffect effect)
        {
            // Makes one copy of the effect prefab per hand, passing LeftHand and RightHand to
            // Utility.InstantiateGO.
            danceEffects = new List<PartyDanceEffect>();
            var _leftEffect = Utility.InstantiateGO(effect.gameObject, LeftHand);
            danceEffects.Add(_leftEffect.GetComponent<PartyDanceEffect>());
            var _rightEffect = Utility.InstantiateGO(effect.gameObject, RightHand);
            danceEffects.Add(_rightEffect.GetComponent<PartyDanceEffect>());
        }
    }
}

/*
 * Drives a character model in the selection UI. It swaps the outfit and hat visibility, and
 * switches layer, pick-up animation and scale while the character is dragged.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Party
{
    public class PartyUICharacterSelectUICharacter : MonoBehaviour
    {
        public CharactersEnum CharacterType;
        public Animator CharacterAnimator;
        public List<GameObject> HideObject;
        public List<GameObject> HatObject;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ChangeCloth(PartyPlayerClothItem cloth)
        {
            // With no Cloth nothing changes, hats included. Otherwise the HideObject parts are
            // switched off before the new outfit is applied.
            if (cloth.Cloth != null)
            {
                for (int i = 0; i < HideObject.Count; i++)
                {
                    HideObject[i].SetActive(false);
                }

                Utility.ChangeCloth(CharacterAnimator.transform, new Transform[] { cloth.Cloth.transform });

                // IsNeedHideHat hides every hat object, and otherwise all are shown, so an earlier
                // outfit's choice never carries over.
                if (cloth.IsNeedHideHat)
                {
                    if (HatObject.Count > 0)
                    {
                        for (int i = 0; i < HatObject.Count; i++)
                        {
                            HatObject[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    if (HatObject.Count > 0)
                    {
                        for (int i = 0; i < HatObject.Count; i++)
                        {
                            HatObject[i].SetActive(true);
                        }
                    }
                }
            }
        }

        public void DragCharacterStart()
        {
            // While dragged, the model sits on the UI layer at twice its size. DragCharacterEnd
            // moves it back to UI3D at normal size. Each scale change takes 0.2 s.
            Utility.ChangeLayer(CharacterAnimator.gameObject, LayersName.UI);
            CharacterAnimator.SetBool("PickUp", true);
            transform.DOScale(2, 0.2f);
        }

        public void DragCharacterEnd()
        {
            Utility.ChangeLayer(CharacterAnimator.gameObject, LayersName.UI3D);
            CharacterAnimator.SetBool("PickUp", false);
            transform.DOScale(1, 0.2f);
        }
    }
}

/*
 * Character card for the dance mode. Drag input decides between dragging the character onto the
 * dance floor and a gesture that is not a character drag. Releasing a character drag selects the
 * card. The card then flips from front to back, and the select icon flies in. The character is
 * added to PartyDanceGameManager as soon as selection starts, without waiting for the animation.
 * Both SelectCharacter overloads run the same selection sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
namespace Party.Dance
{
    public class PartyDanceUICharacterSelectUIItem : PartyUICharacterSelectUIItem
    {
        public override void OnBeginDrag(PointerEventData eventData)
        {
            // A first move counts as a character drag only when its vertical delta is at least its
            // horizontal size. A delta of (3, 10) starts a character drag, while (3, -1) or (10,
            // 3) does not.
            if (UnityEngine.Mathf.Abs(eventData.delta.x) > eventData.delta.y)
            {
                isDragCharacter = false;
            }
            else
            {
                // A card that is already selected never starts a character drag.
                if (!IsSelected)
                {
                    isDragCharacter = true;
                    character.DragCharacterStart();
                    Singleton<PartyDanceGameManager>.Instance.ShowDancePositionEffect();
                }
            }
            // isDrag is set for every drag, whether or not it moves the character.
            isDrag = true;
        }


        public override void OnEndDrag(PointerEventData eventData)
        {
            if (isDragCharacter)
            {
                // The character view snaps back onto its card before selection hides it.
                characterTransform.anchoredPosition = Vector2.zero;
                character.DragCharacterEnd();
                SelectCharacter(eventData.position);
                Singleton<PartyDanceGameManager>.Instance.HideDancePositionEffect();
            }
            isDragCharacter = false;

            isDrag = false;
        }


        /// <summary>
        /// Front and back flip over 0.2 s each. The icon then moves from selectIconFromPosition,
        /// fades from 0.5 to 1 and shrinks from 2 to 1 over 0.5 s, and only after that does
        /// selectEndCallback run. AddCharacter and the sound happen right away.
        /// </summary>
        public override void SelectCharacter(Vector2 screenPos, bool needSound = true)
        {
            SelectIcon.gameObject.SetActive(false);
            SelectIcon.color = new Color(1, 1, 1, 0.5f);
            SelectIcon.transform.localScale = Vector3.one * 2;
            character.gameObject.SetActive(false);
            IsSelected = true;
            FrontImage.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(() =>
            {
                FrontImage.SetActive(false);
                BackImage.transform.localEulerAngles = new Vector3(0, 90, 0);
                BackImage.SetActive(true);
                BackImage.transform.DOLocalRotate(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    SelectIcon.transform.position = selectIconFromPosition.position;
                    SelectIcon.gameObject.SetActive(true);
                    SelectIcon.transform.DOLocalMove(Vector3.zero, 0.5f);
                    SelectIcon.DOFade(1, 0.5f);
                    SelectIcon.transform.DOScale(1, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
                    {
                        if (selectEndCallback != null)
                        {
                            selectEndCallback(this);
                        }
                    });
                });
            });
            Singleton<PartyDanceGameManager>.Instance.AddCharacter(PlayerClothData.CharacterType, PlayerClothData.CharacterCloth);
            if (needSound)
            {
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.角色更换);
            }


        }

        /// <summary>
        /// Runs the same flip and icon sequence as the overload that takes a screen position,
        /// including the immediate AddCharacter call.
        /// </summary>
        public override void SelectCharacter(bool needSound = true)
        {
            SelectIcon.gameObject.SetActive(false);
            SelectIcon.color = new Color(1, 1, 1, 0.5f);
            SelectIcon.transform.localScale = Vector3.one * 2;
            character.gameObject.SetActive(false);
            IsSelected = true;
            FrontImage.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(() =>
            {
                FrontImage.SetActive(false);
                BackImage.transform.localEulerAngles = new Vector3(0, 90, 0);
                BackImage.SetActive(true);
                BackImage.transform.DOLocalRotate(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    SelectIcon.transform.position = selectIconFromPosition.position;
                    SelectIcon.gameObject.SetActive(true);
                    SelectIcon.transform.DOLocalMove(Vector3.zero, 0.5f);
                    SelectIcon.DOFade(1, 0.5f);
                    SelectIcon.transform.DOScale(1, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
                    {
                        if (selectEndCallback != null)
                        {
                            selectEndCallback(this);
                        }
                    });
                });
            });
            Singleton<PartyDanceGameManager>.Instance.AddCharacter(PlayerClothData.CharacterType, PlayerClothData.CharacterCloth);
            if (needSound)
            {
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.角色更换);
            }
        }
    }
}

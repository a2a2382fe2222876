/*
 * Makes the machine's candy draggable and decides what a drop does. A ray from the release point
 * looks for a Halloween party character, which then eats the candy; otherwise the candy slides
 * back and can be dragged again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingCandyMachineCandy : PartyDragObject
    {
        protected override void Start()
        {
            base.Start();
            onDragEnd = OnEndDrag;
        }

        protected override void Update()
        {
            base.Update();
        }

        void OnEndDrag(PointerEventData eventData)
        {
            Ray _ray = Camera.main.ScreenPointToRay(eventData.position);
            RaycastHit[] _hits = Physics.RaycastAll(_ray);
            // Acts on the first character in the hit array, which Unity does not sort by distance,
            // and ignores the rest.
            foreach (var hit in _hits)
            {
                if (hit.transform.GetComponent<HalloweenPartyCharacter>() != null)
                {
                    //伸手去抓一下
                    var _chara = hit.transform.GetComponent<HalloweenPartyCharacter>();
                    if (_chara.IsEating) //已经在抓它了
                    {
                        //如果是自己，回到初始状态
                        canDrag = false;
                        // Dropping the candy on a character that is already eating sends it home
                        // and fully resets it.
                        transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
                        {
                            ResetCandy();
                        });
                    }
                    else
                    {
                        //让他来抓一下,停过来，抓，播动画，再然后说再来一个
                        if (!_chara.IsInBuilding)
                        {
                            _chara.StopMove();
                        }
                        _chara.PlayEatCandy();
                        canDrag = false;
                        // Shrinks after a 0.5 s delay over 0.5 s and is then destroyed, so the
                        // candy disappears one second after the drop.
                        transform.DOScale(0, 0.5f).SetDelay(0.5f).OnComplete(() =>
                        {
                            Destroy(gameObject);
                        });

                    }

                    return;
                }
            }
            // Dragging stays off until the slide back has finished.
            canDrag = false;
            transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                canDrag = true;
            });
        }

        private void ResetCandy()
        {
            transform.DOKill();
            transform.localPosition = originalPosition;
            transform.localScale = originalScale;
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            SetCanDrag(true);
        }
    }
}

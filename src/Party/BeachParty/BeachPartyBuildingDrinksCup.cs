/*
 * A drink cup that the drink stand fills and the player then drags onto a character. PourLiquid
 * raises the liquid shader's _Cut value, then moves and scales the cup into its drag pose and
 * enables dragging. On release, OnEndDrag raycasts from the pointer: a character that is eating
 * sends the cup back, any other character drinks, and a miss returns the cup. ResetCup stops all
 * tweens and puts the cup back at OriginalPosition, empty and ready to be filled again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.BeachParty
{
    /// <summary>
    /// 海滩场景派对,饮料杯
    /// </summary>
    public class BeachPartyBuildingDrinksCup : PartyDragObject
    {
        /// <summary>
        /// 饮料液
        /// </summary>
        public Renderer DrinkLiquid;

        /// <summary>
        /// 饮料液满杯值
        /// </summary>
        public float FullValue = 0.16f;

        /// <summary>
        /// 是否空
        /// </summary>
        public bool IsEmpty { get; private set; }

        /// <summary>
        /// 拖拽开始位
        /// </summary>
        public Vector3 DragStartPosition = new Vector3(-0.7832997f, 0.48f, 0.1627531f);

        /// <summary>
        /// 原始位
        /// </summary>
        public Vector3 OriginalPosition;

        /// <summary>
        /// 饮料颜色
        /// </summary>
        public Color DrinkColor;

        protected override void Start()
        {
            base.Start();

            IsEmpty = true;
            // The drag base class calls onDragEnd on release, and OnEndDrag decides where the cup
            // goes.
            onDragEnd = OnEndDrag;
            // Matches the 1.7 scale that PourLiquid tweens the filled cup to.
            originalScale = Vector3.one * 1.7f;
        }

        // ReSharper disable once EmptyConstructor
        public BeachPartyBuildingDrinksCup()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// 倒饮料
        /// </summary>
        public void PourLiquid()
        {
            // _Cut starts at 0 and rises to FullValue over 0.5 s. The cup then moves to
            // DragStartPosition and grows to 1.7, and dragging is enabled only after that scale
            // tween finishes.
            DrinkLiquid.gameObject.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
            DrinkLiquid.material.SetFloat("_Cut", 0);
            DrinkLiquid.material.SetColor("_MainColor", DrinkColor);
            DrinkLiquid.gameObject.SetActive(true);
            DrinkLiquid.material.DOFloat(FullValue, "_Cut", 0.5f).OnComplete(() =>
            {
                transform.DOLocalMove(DragStartPosition, 0.5f);
                transform.DOScale(1.7f, 0.5f).OnComplete(() => SetCanDrag(true));
            });

            // Cleared at once rather than after the tween, so a second button press during the
            // pour is ignored by the drink stand.
            IsEmpty = false;
        }

        /// <summary>
        /// 喝
        /// </summary>
        public void Drink()
        {

        }

        /// <summary>
        /// 拖拽节数时
        /// </summary>
        /// <param name="eventData"></param>
        void OnEndDrag(PointerEventData eventData)
        {
            // RaycastAll returns hits in no particular order. The first hit that carries a
            // BeachPartyCharacter decides the outcome, and the method returns.
            Ray _ray = Camera.main.ScreenPointToRay(eventData.position);
            RaycastHit[] _hits = Physics.RaycastAll(_ray);

            foreach (RaycastHit _hit in _hits)
            {
                if (_hit.transform.GetComponent<BeachPartyCharacter>() != null)
                {
                    BeachPartyCharacter _character = _hit.transform.GetComponent<BeachPartyCharacter>();
                    // An eating character refuses the drink. The cup flies back to its drag start,
                    // with dragging off until it lands.
                    if (_character.isEating)
                    {
                        canDrag = false;
                        transform.DOLocalMove(DragStartPosition, 0.5f).OnComplete(() =>
                        {
                            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
                            canDrag = true;
                        });
                    }
                    else
                    {
                        // Otherwise the character drinks, and after 0.5 s the cup shrinks to zero,
                        // then ResetCup returns it empty.
                        _character.PlayDrink();
                        canDrag = false;
                        transform.DOScale(0, 0.5f).SetDelay(0.5f).OnComplete(ResetCup);
                    }
                    return;
                }
            }
            // Dropped on no character: the cup takes the same return path to DragStartPosition.
            canDrag = false;
            transform.DOLocalMove(DragStartPosition, 0.5f).OnComplete(() =>
            {
                Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
                canDrag = true;
            });
        }

        /// <summary>
        /// 重置杯子
        /// </summary>
        public void ResetCup()
        {
            // Pending fill, move and scale tweens are killed first. Their OnComplete callbacks
            // then cannot move the cup or re-enable dragging after the reset.
            DrinkLiquid.material.DOKill();
            transform.DOKill();
            transform.localPosition = OriginalPosition;
            // The cup grows from zero to one over 0.5 s at OriginalPosition. Setting IsEmpty back
            // to true lets the matching button fill it again.
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, 0.5f);
            DrinkLiquid.gameObject.SetActive(false);
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            IsEmpty = true;
        }
    }
}

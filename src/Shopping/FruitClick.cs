/*
 * Lets the player drag a fruit into a matching bag, using a scene manager flag so that only one
 * fruit moves at a time. Pointer down enlarges the fruit and highlights bags, the drag keeps the
 * grab offset, and the drop raycasts for a bag. A matching bag that is not full makes the fruit
 * fly in and become its child. Otherwise the fruit tweens back to its start, after which the
 * manager's flag and its m_system are restored.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Shopping
{
    public class FruitClick : BaseClick
    {
        /// <summary>
        /// Multiplier on the original scale while the fruit is pressed or dragged, e.g. 1.4 turns a
        /// scale of 1 into 1.4.
        /// </summary>
        public float ScaleFactor = 1.4f;
        /// <summary>
        /// Set on this fruit once it lands in a bag; separate from the manager's m_hasDrag, which
        /// is cleared again afterwards.
        /// </summary>
        public bool m_hasDrag ;
        /// <summary>
        /// Screen-space z of the fruit at drag start, reused so every pointer conversion lands on
        /// the same depth plane.
        /// </summary>
        private float screenDepth;
        public FruitType m_type;
        /// <summary>
        /// Offset from the pointer's world point to the fruit, so the fruit keeps its grab point
        /// instead of snapping its centre to the pointer.
        /// </summary>
        private Vector3 m_distance;
        private Vector3 m_originPosition;
        private Vector3 m_originScale;
        private bool isflyStage; //是否已经哪出来未完成
        // Use this for initialization
        public void Start()
        {
            // The start pose is where failed drops return to, so it is captured once before any
            // drag.
            m_originPosition = transform.position;
            m_originScale = transform.localScale;
            // This is a global input setting; with one touch, only one pointer can press or drag
            // at a time.
            Input.multiTouchEnabled = false;
        }
        public override void OnBeginDrag(PointerEventData eventData)
        {
            // Another fruit is already being dragged or settling, so this drag is ignored.
            if ((HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_hasDrag)
            {
                return;
            }
            if(isflyStage)
            {
                return;
            }
            Singleton<SubSceneManager>.Instance.m_targetPoint = gameObject; //开始拖拽时记录是哪个水果在飞
            transform.localScale = m_originScale * ScaleFactor;
            screenDepth = Camera.main.WorldToScreenPoint(transform.position).z;
            // Example: a fruit at x=2 grabbed at pointer world x=1.5 gives an offset of 0.5, and
            // OnDrag adds it back.
            m_distance = -Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, screenDepth)) + transform.position;
            (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_hasDrag = true;
        }
        public override void OnDrag(PointerEventData eventData)
        {
            if (isflyStage)
            {
                return;
            }
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, screenDepth)) + m_distance;
            ChangeToyLayer("DragObject");
        }
        public override void OnEndDrag(PointerEventData eventData)
        {
            if (isflyStage)
            {
                return;
            }
            // Keeps the whole hierarchy on the drag layer while a return or fly tween is still
            // running.
            ChangeToyLayer("DragObject");
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            // Takes the first hit that has a FruitTag; with none, the default result has a null
            // gameObject and the code uses the no-bag branch.
            RaycastResult item = results.Find(x => x.gameObject.GetComponent<FruitTag>() != null);
            (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_system.enabled = false;
            if (item.gameObject != null)
            {
                if (!item.gameObject.GetComponent<FruitTag>().IsFull() && item.gameObject.GetComponent<FruitTag>().m_fruitTag == m_type)
                {
                    // Never cleared in this class, so once a fruit is accepted it ignores all
                    // later pointer events.
                    isflyStage = true;

                    Singleton<ClickWrong>.Instance.fruitNum = 0;
                    Singleton<SubSceneManager>.Instance.m_playerControl.m_playerAnimator.PlayAgreeAniamtor();
                    
                    transform.DOScale(m_originScale * 0.8f, 0.3f);
                    transform.DOMove((HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_targetPoint[0].transform.position, 0.3f).OnComplete(delegate
                    {
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.放入袋子);
                        FruitTag fruit = item.gameObject.GetComponent<FruitTag>();
                        // Pre-increment: a bag whose m_positionId was 0 sends the fruit to
                        // m_targetPoint[1], while slot 0 is the shared entry point.
                        int index = ++fruit.m_positionId;
                        transform.DOMove((HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_targetPoint[index].position, 0.4f).SetEase(Ease.Linear).OnComplete(delegate
                        {
                            m_hasDrag = true;
                            ChangeToyLayer("Default");
                            // Parenting the fruit to the bag makes it follow the bag from now on.
                            transform.parent = item.gameObject.transform;

                            // A 0.1 s delay before releasing the lock; the third argument makes
                            // the delay ignore Time.timeScale.
                            DOVirtual.DelayedCall(0.1f, delegate
                            {
                                (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_hasDrag = false;
                                (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_system.enabled = true;
                            }, true);
                            // Runs after the fruit's slot has been taken, so the bag's fullness
                            // check counts this fruit.
                            item.gameObject.GetComponent<FruitTag>().JudgeIsFull();
                            (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_baseSlider.RefreshStage(m_type);
                        });

                    });
                }
                else
                {
                    // Counts consecutive wrong drops; a correct drop resets it to 0.
                    Singleton<ClickWrong>.Instance.fruitNum++;
                    transform.localScale = m_originScale;
                    Singleton<SubSceneManager>.Instance.m_playerControl.m_playerAnimator.PlayWrongAnimator();
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.错误提示);
                    transform.DOMove(m_originPosition, 0.2f).OnComplete(delegate
                    {
                        DOVirtual.DelayedCall(0.1f, delegate
                        {
                            ChangeToyLayer("Default");
                            (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_hasDrag = false;
                            (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_system.enabled = true;
                        }, true);
                    });
                }
            }
            else
            {
                transform.localScale = m_originScale;
                // No bag was hit, so the lock is released right after the return tween, with no
                // delay.
                transform.DOMove(m_originPosition, 0.2f).OnComplete(delegate
                {
                    ChangeToyLayer("Default");
                    (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_hasDrag = false;
                    (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_system.enabled = true;
                });
            }

        }
        public override void OnPointerClick(PointerEventData eventData)
        {

        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (isflyStage)
            {
                return;
            }
            ChangeToyLayer("DragObject");
            transform.localScale = m_originScale * ScaleFactor;
            // Bags are highlighted only when no drag is in progress.
            if (!(HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_hasDrag)
            {
                (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_bagsManager.ChooseTagsPlastic(m_type);
            }
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (isflyStage)
            {
                return;
            }
            transform.localScale = m_originScale;
            ChangeToyLayer("Default");
        }

        void ChangeToyLayer(string layerName)
        {

            // The result includes the root's own Transform, so the fruit itself changes layer
            // along with every child.
            Transform[] ts = gameObject.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                ts[i].gameObject.layer = LayerMask.NameToLayer(layerName);
            }
        }
    }
}

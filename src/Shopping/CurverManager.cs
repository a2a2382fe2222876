/*
 * Moves the player along one of two Bezier tracks in a shop scene, driven by left and right arrow
 * buttons or by ScreenOperator. A press sets a rotate flag and a direction. Update then advances
 * index, a 0 to 1 position on the track, places and turns the player, and attaches the camera to
 * it. A short tap keeps the walk going for 1.5 seconds after release, while a longer hold stops on
 * release. Update also toggles HideObject groups by index band every frame. SetPathPosition must
 * run before any movement happens, because it is what clears isFirstEnter.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DraveTia;
namespace Shopping
{
    public class CurverManager : Singleton<CurverManager>
    {
        public BezierCurve bezier;
        public BezierCurve bezierSnack;
        /// <summary>
        /// Direction of the last press; a press in the other direction detaches the camera before
        /// this is updated.
        /// </summary>
        public ClickState m_state;
        //换场景记录玩家位置
        public Vector3 m_recordPlayerPostion;
        //换场景记录玩家角度
        public Vector3 m_recordPlayerRotate;
        //记录相机角度
        public Vector3 m_recordCameraRotate;
        //记录相机位置
        public Vector3 m_recordCameraPosition;
        /// <summary>
        /// Speed multiplier that Update picks from the index band, slowing the walk on some
        /// stretches of the track.
        /// </summary>
        public float scaleFactor;
        /// <summary>
        /// Seconds a tapped left move has kept going since release; the move stops once this passes
        /// 1.5.
        /// </summary>
        private float waitLeftTime;
        private float waitRightTime;
        private Image m_leftImage;
        private Image m_rightImage;
        //点击按钮
        public bool isClickButton = false;
        //点击按钮时间
        private float lastClickTime = 0;
        //点击按钮时间
        private float releaseTime = 0;
        /// <summary>
        /// Position along the active curve, from 0 to 1; Update wraps it so the track loops in both
        /// directions.
        /// </summary>
        public float index;
        public Transform m_transform;
        /// <summary>
        /// Set by a first move to the left; Update then parents the camera and gives it a fixed
        /// local pose, once.
        /// </summary>
        private bool isFirstClickLeft = false;
        /// <summary>
        /// Stays true until SetPathPosition first runs; while it is true, Update neither moves the
        /// player nor handles the camera.
        /// </summary>
        private bool isFirstEnter = true;
        //向左还是又控制旋转的方向为正负
        private float moveDirection = 1;
        //检测；时玩家是不是第一次到上货区，用于检测完成右侧的旋转后，正式开启货架轨道进度 
        private bool isFirst = true;
        public GameObject m_leftArrow;
        public GameObject m_rightArrow;
        //左移按钮是否被点击
        public bool isRotateLeft = false;
        //右移按钮是否被点击
        public bool isRotateRight = false;
        //指示合理的位置
        private bool isScreenMove = false;
        private Vector3 m_startCameraAngles;
        public Transform m_camera;
        //鼠标点击状态
        public enum ClickState
        {
            none = 0,
            left = 1,
            right = 2
        }
        private void Start()
        {
            scaleFactor = 1f;
            // SubSceneManager's current player must exist when this Start runs, since all movement
            // is applied to that transform.
            m_transform = SubSceneManager.Instance.m_playerControl.m_currentPlayer.transform;
            //旋转位置的初始化
            EventTriggerListener.Get(m_leftArrow).onDown = LeftClickCallBack;
            EventTriggerListener.Get(m_rightArrow).onDown = RightClickCallBack;
            EventTriggerListener.Get(m_leftArrow).onUp = LeftUp;
            EventTriggerListener.Get(m_rightArrow).onUp = RightUp;
            m_leftImage = m_leftArrow.GetComponent<Image>();
            m_rightImage = m_rightArrow.GetComponent<Image>();
        }
        //进场景设置玩家位置
        public void SetPlayPosition()
        {
            // Only the recorded position is applied here, not the recorded rotation or camera
            // values.
            m_transform.position = m_recordPlayerPostion;
        }
        //松开控制区域
        public void LeftUp(GameObject m_obj)
        {
            // Marks a release, so Update's tap timer can count down from here.
            releaseTime = Time.time;
            isClickButton = true;
            m_leftImage.DOFade(1f, 0.1f).SetEase(Ease.Linear);
        }
        //松开控制区域
        public void RightUp(GameObject m_obj)
        {
            releaseTime = Time.time;
            isClickButton = true;
            m_rightImage.DOFade(1f, 0.1f).SetEase(Ease.Linear);
        }
        /// <summary>
        /// 进场景控制区域ui初始化
        /// </summary>
        /// <param name="isTrue"></param>
        public void OnInitial(bool isTrue = true)
        {
            if (isTrue == false)
            {
                // A zero scale hides the arrows without deactivating them, so their listeners stay
                // attached.
                m_leftArrow.transform.localScale = Vector3.zero;
                m_rightArrow.transform.localScale = Vector3.zero;
                return;
            }
            m_leftArrow.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack);
            // The right arrow is mirrored with a negative x scale, and its pressed scale below
            // keeps that sign.
            m_rightArrow.transform.DOScale(new Vector3(-1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
               {
                   // Only the left arrow is checked, so both scalers are added together on the
                   // first animated show.
                   if (m_leftArrow.GetComponent<ButtonScaleUGUI>() == null)
                   {
                       ButtonScaleUGUI m_scaleButton = m_leftArrow.AddComponent<ButtonScaleUGUI>();
                       m_scaleButton.pressed = new Vector3(1.2f, 1.2f, 1.2f);
                       ButtonScaleUGUI m_scaleButton1 = m_rightArrow.AddComponent<ButtonScaleUGUI>();
                       m_scaleButton1.pressed = new Vector3(-1.2f, 1.2f, 1.2f);
                   }
               });
        }
        //设置轨道初始位置
        public void SetPathPosition()
        {
            // Acts only on the first call; later calls do nothing, so the track start and the
            // camera angles are set by the first move.
            if (isFirstEnter)
            {
                m_startCameraAngles = m_camera.transform.localEulerAngles;
                //物体位置初始化
                if (SubSceneManager.Instance.m_currentPartyTypeNum == PartyTypeEnum.万圣节派对)
                {
                    m_transform.position = bezier.GetVector(0);
                }
                else if (SubSceneManager.Instance.m_currentPartyTypeNum == PartyTypeEnum.零食派对)
                {
                    // The snack track starts partway along its curve, and index is set as well, so
                    // Update continues from that point instead of from 0.
                    index = 0.2365311f;
                    m_transform.position = bezierSnack.GetVector(index);
                }
                isFirstEnter = false;
            }
        }
        /// <summary>
        /// 左移动按钮点击
        /// </summary>
        /// <param name="m_obj"></param>
        private void LeftClickCallBack(GameObject m_obj)
        {
            isClickButton = false;
            isRotateLeft = true;
            moveDirection = -1;
            // A press stamps lastClickTime after releaseTime, which makes their difference
            // negative, so Update's tap timer stays idle while the button is held.
            lastClickTime = Time.time;
            SubSceneManager.Instance.m_playerControl.m_currentAnimator.Play(ConstantTag.characterWalk);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.上下点击);
            // Checked before SetPathPosition clears isFirstEnter, so only a left press made as the
            // first move requests the camera setup.
            if (isFirstEnter)
            {
                isFirstClickLeft = true;
            }
            SetPathPosition();
            //如果上一个状态为右移，等待进度归零，关闭右侧相机跟随
            if (m_state == ClickState.right)
            {
                // Both branches restart the left tap timer. Only a reversal also ends the right
                // move, restores the right arrow's alpha and detaches the camera.
                waitLeftTime = 0;
                isRotateRight = false;
                m_rightImage.DOFade(1f, 0.1f).SetEase(Ease.Linear);
                // Detaching stops the camera from turning with the player during the reversal;
                // Update parents it again on its next run.
                m_camera.parent = null;
            }
            else
            {
                waitLeftTime = 0;
            }
            // The pressed arrow is dimmed.
            m_leftImage.DOFade(0.5f, 0.1f).SetEase(Ease.Linear);
            m_state = ClickState.left;
        }
        /// <summary>
        /// 右移动按钮点击
        /// </summary>
        /// <param name="m_obj"></param>
        public void RightClickCallBack(GameObject m_obj)
        {
            // Mirrors the left press, but never sets isFirstClickLeft.
            lastClickTime = Time.time;
            isClickButton = false;
            isRotateRight = true;
            moveDirection = 1;
            SetPathPosition();
            SubSceneManager.Instance.m_playerControl.m_currentAnimator.Play(ConstantTag.characterWalk);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.上下点击);
            if (m_state == ClickState.left)
            {
                waitRightTime = 0;
                isRotateLeft = false;
                m_leftImage.DOFade(1f, 0.1f).SetEase(Ease.Linear);
                m_camera.transform.parent = null;
            }
            else
            {
                waitRightTime = 0;
            }
            m_rightImage.DOFade(0.5f, 0.1f).SetEase(Ease.Linear);
            m_state = ClickState.right;
        }
        //左移动按钮无点击响应
        private void RotateLeftButtonOnDrag(GameObject m_obj)
        {
            // Called from Update when the left tap timer passes 1.5 seconds. Clears every movement
            // flag and both timers, then blends to idle over 0.2 seconds.
            isClickButton = false;
            waitRightTime = 0;
            waitLeftTime = 0;
            isRotateLeft = false;
            isRotateRight = false;
            SubSceneManager.Instance.m_playerControl.m_currentAnimator.CrossFade(ConstantTag.characterIdle, 0.2f);
            Debug.LogError("3");
        }
        //右移动按钮无点击响应
        private void RotateRightButtonOnDrag(GameObject m_obj)
        {
            // Same reset as the left version, reached when the right tap timer runs out.
            isClickButton = false;
            waitRightTime = 0;
            waitLeftTime = 0;
            isRotateLeft = false;
            isRotateRight = false;
            SubSceneManager.Instance.m_playerControl.m_currentAnimator.CrossFade(ConstantTag.characterIdle, 0.2f);
            Debug.LogError("4");
        }
        //屏幕操作
        public void ScreenOperator(int direction)
        {
            //左移
            if (direction < 0)
            {
                // Screen moves set the same flags as the arrow presses but skip the sound, the
                // arrow fading and the time stamps.
                isRotateLeft = true;
                moveDirection = -1;
                SubSceneManager.Instance.m_playerControl.m_currentAnimator.Play(ConstantTag.characterWalk);
                if (isFirstEnter)
                {
                    isFirstClickLeft = true;
                }
                //设置控制点
                SetPathPosition();
                //如果上一个状态为右移，等待进度归零，关闭右侧相机跟随
                if (m_state == ClickState.right)
                {
                    m_camera.parent = null;
                }
                else
                {
                    //如果是这一次是左移，就不操作
                }
                m_state = ClickState.left;
            }
            else
            {
                isRotateRight = true;
                moveDirection = 1;
                SetPathPosition();
                SubSceneManager.Instance.m_playerControl.m_currentAnimator.Play(ConstantTag.characterWalk);
                if (isFirstEnter)
                {
                    isFirstClickLeft = true;
                }
                //如果上一个状态为左移，关闭相机跟随
                if (m_state == ClickState.left)
                {
                    m_camera.transform.parent = null;
                }
                else
                {
                    //如果是这一次是右移，就不操作
                }
                m_state = ClickState.right;
            }
        }
        /// <summary>
        /// 结束屏幕操作
        /// </summary>
        public void OnDisableScreen()
        {
            // A pending arrow release is left to Update's tap timer; otherwise both moves stop at
            // once and the walk blends to idle.
            if (!isClickButton)
            {
                isRotateRight = false;
                isRotateLeft = false;
                SubSceneManager.Instance.m_playerControl.m_currentAnimator.CrossFade(ConstantTag.characterIdle, 0.2f);
            }

        }
        public void Update()
        {
            // Runs every frame, even before the track starts. Up to 0.29 passes true to
            // HideDownObject, below 0.4 to HideMiddleObject, up to 0.74 to HideUpObject, and up to
            // 0.82 to none. Above 0.82, HideDownObject gets true and HideUpObject is not called.
            // For example, index 0.35 passes true only to HideMiddleObject.
            if (index <= 0.29f)
            {
                HideObject.Instance.HideDownObject(true);
                HideObject.Instance.HideUpObject(false);
                HideObject.Instance.HideMiddleObject(false);
            }
            else if (index < 0.4f)
            {
                HideObject.Instance.HideMiddleObject(true);
                HideObject.Instance.HideDownObject(false);
                HideObject.Instance.HideUpObject(false);
            }
            else if (index <= 0.74f)
            {
                HideObject.Instance.HideDownObject(false);
                HideObject.Instance.HideUpObject(true);
                HideObject.Instance.HideMiddleObject(false);
            }
            else if (index <= 0.82f)
            {
                HideObject.Instance.HideDownObject(false);
                HideObject.Instance.HideUpObject(false);
                HideObject.Instance.HideMiddleObject(false);
            }
            else
            {
                HideObject.Instance.HideDownObject(true);
                HideObject.Instance.HideMiddleObject(false);
            }
            // Movement waits until SetPathPosition has run and pauses while SubSceneManager
            // reports the second scene.
            if (isFirstEnter == false && SubSceneManager.Instance.isEnterSeocondScene==false)
            {
                if (isRotateLeft == true || isRotateRight == true || isScreenMove == true)
                {
                    // Below 0.2 and in the gaps 0.51 to 0.68 and 0.75 to 0.8, the factor is 1.
                    // From 0.2 to 0.51 it is 0.5, and from 0.68 to 0.75 and from 0.8 to 1 it is
                    // 0.6.
                    if (index < 0.2f)
                    {
                        scaleFactor = 1f;
                    }
                    else if (index >= 0.2f && index < 0.33f)
                    {

                        scaleFactor = 0.5f;
                    }
                    else if (index <= 0.51f)
                    {
                        scaleFactor = 0.5f;
                    }
                    else if (index >= 0.68f && index <= 0.75f)
                    {
                        scaleFactor = 0.6f;
                    }
                    else if (index >= 0.8f && index <= 1f)
                    {
                        scaleFactor = 0.6f;
                    }
                    else
                    {
                        scaleFactor = 1f;
                    }
                    // At factor 1 a whole loop takes 10 seconds. At 60 frames per second with
                    // factor 0.5, index moves by about 0.00083 per frame.
                    index += Time.deltaTime / 10 * scaleFactor * moveDirection;
                    //索引值截取
                    index = Mathf.Clamp(index, 0f, 1f);
                    // Clamping turns any overshoot into exactly 0 or 1, which then wraps: 0.9995 +
                    // 0.0017 clamps to 1 and becomes 0.0001, and a step below 0 becomes 0.999.
                    if (index >= 1)
                    {
                        index = 0.0001f;
                    }
                    else if (index <= 0f)
                    {
                        index = 0.999f;
                    }

                    //判断针对回合制是否要切换轨道
                    if (SubSceneManager.Instance.m_fruitTypeArray.Length > 0)
                    {
                        // Turning toward the new point before moving onto it faces the player
                        // along the direction of travel. The curve is picked by whether any fruit
                        // types exist, not by party type as in SetPathPosition.
                        m_transform.LookAt(bezier.GetVector(index));
                        m_transform.position = bezier.GetVector(index);
                    }
                    else
                    {
                        m_transform.LookAt(bezierSnack.GetVector(index));
                        m_transform.position = bezierSnack.GetVector(index);
                    }
                   
                }
                // While an arrow is held this branch does nothing, because the time difference is
                // negative. A press released within 0.5 seconds walks 1.5 seconds more. A longer
                // hold plays idle on the mouse-up frame, and from the next frame every flag is
                // cleared.
                if (releaseTime - lastClickTime < 0.5f)
                {

                    if (isClickButton == true)
                    {
                        if (isRotateLeft == true)
                        {
                            waitLeftTime += Time.deltaTime;
                            if (waitLeftTime > 1.5f)
                            {
                                RotateLeftButtonOnDrag(null);
                            }
                        }
                        if (isRotateRight == true)
                        {
                            waitRightTime += Time.deltaTime;
                            if (waitRightTime > 1.5f)
                            {
                                RotateRightButtonOnDrag(null);
                            }
                        }
                    }
                }
                else if (Input.GetMouseButtonUp(0) == true)
                {
                    SubSceneManager.Instance.m_playerControl.m_currentAnimator.Play(ConstantTag.characterIdle);
                }
                else
                {
                    isClickButton = false;
                    waitRightTime = 0;
                    waitLeftTime = 0;
                    isRotateLeft = false;
                    isRotateRight = false;
                }
                //相机位置的初始化
                if (isFirstClickLeft == true)
                {
                    // The camera is attached again each frame. A first left move also gives it a
                    // fixed local pose for the active track; after that it keeps whatever local
                    // pose it has.
                    m_camera.transform.parent = m_transform;
                    //下轨道相机的位置
                    if (SubSceneManager.Instance.m_fruitTypeArray.Length > 0)
                    {
                        m_camera.transform.localEulerAngles = new Vector3(9.944f, 84.135f, 0f);
                        m_camera.transform.localPosition = new Vector3(-5.0256f, 1.679f, -0.35618f);
                    }
                    else
                    {
                        m_camera.transform.localEulerAngles = new Vector3(9.94f, 90.164f, 0f);
                        m_camera.transform.localPosition = new Vector3(-5.04f, 1.679f, 0.042f);
                    }
                    isFirstClickLeft = false;
                }
                else
                {
                    m_camera.transform.parent = m_transform;
                }
            }

        }
        /// <summary>
        /// 显示所有物品并关闭基于位置的隐藏
        /// </summary>
        public void ShowAllThings()
        {
            HideObject.Instance.HideDownObject(false);
            HideObject.Instance.HideUpObject(false);
            HideObject.Instance.HideMiddleObject(false);
            // Deactivating the object and disabling the component stops Update from applying
            // index-based hiding again.
            gameObject.SetActive(false);
            enabled = false;
        }
        public void LateUpdate()
        {
            // isFirst turns false on the first frame after the path setup has run.
            if (isFirstEnter == false && isFirst == true)
            {
                isFirst = false;
            }
        }
    }

}

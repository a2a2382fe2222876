/*
 * Exposes two parameterless events, one for game completion and one for camera arrival;
 * ClearAllAction drops every subscriber of both at once.
 */
using DG.Tweening;
using UnityEngine;
public class EventHandleMiddle : MonoBehaviour
{
    public delegate void FsmStateStatge();
    //当游戏关卡完成时,通知其他对象
    public event FsmStateStatge m_gameCompleteEvent;

    //更改摄像机状态委托
    public delegate void SubCameraMoveToPlayerStage();
    //当摄像机切换完角色的状态时,通知其他对象
    public event SubCameraMoveToPlayerStage m_cameraCompleteEvent;
    public void ClearAllAction()
    {
        m_gameCompleteEvent = null;
        m_cameraCompleteEvent = null;
    }

}

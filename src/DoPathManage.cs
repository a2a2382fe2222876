/*
 * Exposes inspector-assigned DOTween path components and an array of positions for other scripts
 * to drive.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 付费道具的复用与直接进入道具的情况
/// </summary>
public class DoPathManage : MonoBehaviour
{
    public DOTweenPath[] m_subPath;
    public Vector3[] m_pathPosition;
    public void InitialPosition()
    {
    }
    void Start()
    {
    }
    public void DoRelevantPath()
    {
    }
}

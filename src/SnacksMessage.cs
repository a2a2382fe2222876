/*
 * Component holding an inspector-assigned array of snack display objects for reuse.
 */
using DG.Tweening;
using UnityEngine;
[CreateAssetMenu(fileName = "Snacks-info", menuName = "SO/Key_Value", order = 100)]
//小品显示/零食区的零食展示，用于贪吃蛇贴图的重复利用与包装袋的选择
public class SnacksMessage : MonoBehaviour
{
    //小品数组
    public GameObject[] m_Object;
}

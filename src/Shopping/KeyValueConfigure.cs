/*
 * Asset listing food names, each paired with a package prefab and a bag type, created through the
 * SO/Key_Value menu.
 */
using DG.Tweening;
using UnityEngine;
using System;
namespace Shopping
{
    [CreateAssetMenu(fileName = "KeyValue-info", menuName = "SO/Key_Value", order = 100)]
    //用于制作包装袋材质的选择
    public class KeyValueConfigure : ScriptableObject
    {
        public KeyValue[] _keyValue;
    }
    [Serializable]
    public class KeyValue
    {
        public string m_foodName;
        public GameObject m_pac;
        public PurchaseType m_bagType;
    }
}

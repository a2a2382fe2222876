using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// A place on a turntable where cans of its kind appear, turning with the table.
    /// </summary>
    public class SpawnNode : MonoBehaviour
    {
        public CansType m_cansType;
        /// <summary>
        /// The can of each kind, by CansType.
        /// </summary>
        public GameObject[] m_cansPrefab;
        /// <summary>
        /// Height of a can, for stacking.
        /// </summary>
        public float m_canHeight = 0.3f;

        /// <summary>
        /// Stacks that many cans here; they count as standing in the current level.
        /// </summary>
        public void Spawn(int count)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject _can = Utility.InstantiateDefaultGO(m_cansPrefab[(int)m_cansType], gameObject, transform);
                _can.transform.position += Vector3.up * m_canHeight * i;
                CanSpawnManager.Instance.m_point.m_remainCount++;
            }
        }
    }
}

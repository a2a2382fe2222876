using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// A level: spawns cans on the turntables and counts the fallen ones against its target.
    /// </summary>
    public abstract class BaseBolwingMode : MonoBehaviour
    {
        /// <summary>
        /// Spawning until the first upper can is out; fallen cans count only while None.
        /// </summary>
        public SpawnState m_spawnState = SpawnState.Yes;
        public int m_targetNum;
        /// <summary>
        /// Cans fallen in this level.
        /// </summary>
        public int m_currentCount;
        /// <summary>
        /// Cans still standing.
        /// </summary>
        public int m_remainCount;
        /// <summary>
        /// Set when the lower nodes have all spawned.
        /// </summary>
        protected bool hasSpawnOver;
        /// <summary>
        /// Set once the refill has been made.
        /// </summary>
        protected bool hasSpawn;
        /// <summary>
        /// The coroutines that fill the lower and the upper turntable.
        /// </summary>
        protected string m_dNStage = "SpawnInIntervalTime";
        protected string m_uPStage = "SpawnUpIntervalTime";

        /// <summary>
        /// Starts the level.
        /// </summary>
        public abstract void StartStage();

        protected abstract void SpawnRandomIceCan();

        /// <summary>
        /// After each fallen can: speeds, refill and success; true when the level is won.
        /// </summary>
        public abstract bool JudgeGameMode();

        /// <summary>
        /// Removes every can on the turntables.
        /// </summary>
        public virtual void ClearAllSpawnObject()
        {
            foreach (SpawnNode o in AllNodes())
            {
                for (int i = 0; i < o.transform.childCount; i++)
                {
                    Destroy(o.transform.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// Ends the level: its spawning stops, its cans go and the nodes make plain cans again.
        /// </summary>
        public virtual void OnDisableGameLevel()
        {
            StopAllCoroutines();
            ClearAllSpawnObject();
            foreach (SpawnNode o in AllNodes())
            {
                o.m_cansType = CansType.normalCans;
            }
        }

        private IEnumerable<SpawnNode> AllNodes()
        {
            return CanSpawnManager.Instance.m_uspawnNode.Concat(CanSpawnManager.Instance.m_spawnNode);
        }

        /// <summary>
        /// Before a refill: the level waits for the lower nodes again.
        /// </summary>
        protected void ResetAllData()
        {
            hasSpawnOver = false;
        }
    }
}

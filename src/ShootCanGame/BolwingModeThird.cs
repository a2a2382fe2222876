/*
 * Runs level three of the can stage. It follows the same flow as level one, with these
 * differences: nodes spawn with Spawn(2) and three nodes become ice cans. A star is spawned once a
 * quarter of the target has been hit, and the turntables change speed and direction at quarter,
 * half and three-quarter progress. The respawn threshold drops to 40% remaining, and the respawn
 * plays no voice line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ShootCanGame
{
    public class BolwingModeThird : BaseBolwingMode
    {
        public OverDetect m_overDetect;
        private bool isHasSpawnOne = false;
        private bool isHasSpawnTwo = false;
        private List<SpawnNode> upSpawNode = new List<SpawnNode>();
        private List<SpawnNode> downSpawNode = new List<SpawnNode>();

        public override void StartStage()
        {
            Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(80, false);
            Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(80, false);
            SpawnRandomIceCan();
            StartCoroutine(m_dNStage, 0.4f);
            StartCoroutine(m_uPStage, 1f);
        }

        public IEnumerator SpawnUpIntervalTime(float time)
        {
            foreach (SpawnNode o in Singleton<CanSpawnManager>.Instance.m_uspawnNode)
            {
                // Spawn is called with 2 here, where level one passes 1.
                o.Spawn(2);
                yield return new WaitForSeconds(time);
                // The state returns to None after each upper node's delay, as in level one.
                m_spawnState = SpawnState.None;
            }
        }

        public IEnumerator SpawnInIntervalTime(float time)
        {
            foreach (SpawnNode o in Singleton<CanSpawnManager>.Instance.m_spawnNode)
            {
                o.Spawn(2);
                yield return new WaitForSeconds(time);
            }

            // Gates JudgeGameMode. The turntables slow to 30 and 20 once the lower pass ends.
            hasSpawnOver = true;
            Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(30f, true);
            Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(20f, true);
        }
        protected override void SpawnRandomIceCan()
        {
            upSpawNode = new List<SpawnNode>();
            downSpawNode = new List<SpawnNode>();
            upSpawNode = Singleton<CanSpawnManager>.Instance.m_uspawnNode;
            downSpawNode = Singleton<CanSpawnManager>.Instance.m_spawnNode;
            int m_randomNode = UnityEngine.Random.Range(0, 8);
            int m_randomTable = UnityEngine.Random.Range(0, 2);

            // Level 3 always ices one upper can and two adjacent lower cans; (m_randomNode + 1) % 8
            // wraps 7 back to 0.
            upSpawNode[m_randomNode % 5].m_cansType = CansType.iceCans;
            // With node 7, the upper index is 2 and the lower indices are 7 and 0.
            downSpawNode[m_randomNode].m_cansType = CansType.iceCans;
            downSpawNode[(m_randomNode + 1) % 8].m_cansType = CansType.iceCans;
        }

        public override void ClearAllSpawnObject()
        {
            base.ClearAllSpawnObject();
        }

        public void ClearData()
        {
            m_remainCount = 0;
        }

        public override bool JudgeGameMode()
        {
            if (!hasSpawnOver)
            {
                return false;
            }

            if (m_spawnState == SpawnState.Return)
            {
                return false;
            }

            // The star spawns once, the first time the count passes a quarter of the target.
            if (m_currentCount > m_targetNum / 4 && !isHasSpawnOne)
            {
                Singleton<CanSpawnManager>.Instance.SpawnStar(0);
                isHasSpawnOne = true;
            }

            if (!hasSpawn)
            {
                // These checks run in sequence, so the last true one sets the speeds. With a
                // target of 40: above 10 gives 45/30, above 20 reverses the lower table to 45/-30,
                // and above 30 reverses both to -45/-30.
                if (m_currentCount > m_targetNum / 4)
                {
                    Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(45f, false);
                    Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(30f, false);
                }
                if (m_currentCount > m_targetNum / 2)
                {
                    Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(45f, false);
                    Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(-30f, false);
                }
                if (m_currentCount > m_targetNum / 4 * 3)
                {
                    Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(-45f, false);
                    Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(-30f, false);
                }
            }

            if (m_currentCount >= m_targetNum)
            {
                Singleton<CanSpawnManager>.Instance.SucceessStage();
                this.enabled = false;
                return true;
            }

            // Example: with a target of 40, fewer than 16 remaining cans triggers the one-time
            // respawn.
            if (m_remainCount < m_targetNum * 0.4f)
            {
                if (hasSpawn)
                {
                    return false;
                }
                hasSpawn = true;
                ClearData();
                ClearAllSpawnObject();
                ProcessToReSpawn();
                return false;
            }
            return false;
        }

        public override void OnDisableGameLevel()
        {
            base.OnDisableGameLevel();
            m_spawnState = SpawnState.Return;
        }

        public void ProcessToReSpawn()
        {
            ResetAllData();
            // Yes marks the respawn in progress until the upper spawn coroutine sets the state
            // back to None.
            m_spawnState = SpawnState.Yes;
            Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(80, false);
            Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(80, false);
            StartCoroutine(m_dNStage, 0.4f);
            StartCoroutine(m_uPStage, 1f);
        }
    }
}

/*
 * Runs level one of the can stage. StartStage spins both turntables at 80, marks one random node
 * as an ice can and starts the staged spawns held in m_dNStage and m_uPStage. The spawn coroutines
 * call Spawn(1) on each node in turn. When the lower pass ends, it sets hasSpawnOver and slows the
 * turntables. JudgeGameMode then waits for that flag and handles slowdown, success and a single
 * respawn when too few cans remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ShootCanGame
{
    public class BolwingModeOne : BaseBolwingMode
    {
        public OverDetect m_overDetect;
        private List<SpawnNode> upSpawNode = new List<SpawnNode>();
        private List<SpawnNode> downSpawnNode = new List<SpawnNode>();

        public override void StartStage()
        {
            Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(80, false);
            Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(80, false);
            SpawnRandomIceCan();
            // The spawn stages start with arguments 0.4 and 1.
            StartCoroutine(m_dNStage, 0.4f);
            StartCoroutine(m_uPStage, 1f);
        }

        public IEnumerator SpawnUpIntervalTime(float time)
        {
            foreach (SpawnNode o in Singleton<CanSpawnManager>.Instance.m_uspawnNode)
            {
                o.Spawn(1);
                yield return new WaitForSeconds(time);
                // Resets the state to None after each upper node's delay, so the state leaves Yes
                // once the first upper spawn has waited.
                m_spawnState = SpawnState.None;
            }

            if (m_spawnState == SpawnState.None)
            {
            }
            else
            {
                m_spawnState = SpawnState.None;
            }
        }

        public IEnumerator SpawnInIntervalTime(float time)
        {
            foreach (SpawnNode o in Singleton<CanSpawnManager>.Instance.m_spawnNode)
            {
                o.Spawn(1);
                yield return new WaitForSeconds(time);
            }

            // Until this is set, JudgeGameMode returns false without checking anything.
            hasSpawnOver = true;
            Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(30f, true);
            Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(20f, true);

            if (m_spawnState == SpawnState.None)
            {
            }
            else
            {
                m_spawnState = SpawnState.None;
            }
        }
        

        protected override void SpawnRandomIceCan()
        {
            upSpawNode = new List<SpawnNode>();
            downSpawnNode = new List<SpawnNode>();
            upSpawNode = Singleton<CanSpawnManager>.Instance.m_uspawnNode;
            downSpawnNode = Singleton<CanSpawnManager>.Instance.m_spawnNode;
            // m_randomNode is 0..7; up nodes use m_randomNode % 5, so the upper list needs 5 nodes
            // and the lower list 8.
            int m_randomNode = UnityEngine.Random.Range(0, 8);
            // A 50/50 choice between the upper and lower table. For the upper table, index 7
            // becomes 7 % 5 = 2.
            int m_randomTable = UnityEngine.Random.Range(0, 2);
            if (m_randomTable == 0)
            {
                upSpawNode[m_randomNode % 5].m_cansType = CansType.iceCans;
            }
            else
            {
                downSpawnNode[m_randomNode].m_cansType = CansType.iceCans;
            }
        }

        public override void ClearAllSpawnObject()
        {
            Debug.Log("adjadjakdjakdajk");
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

            if (!hasSpawn)
            {
                // Once more than half the target has been hit, the turntables drop to 30 and 20,
                // but only before any respawn.
                if (m_currentCount > m_targetNum / 2)
                {
                    Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(30, false);
                    Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(20, false);
                }
            }


            if (m_currentCount >= m_targetNum)
            {
                Singleton<CanSpawnManager>.Instance.SucceessStage();
                // Success disables this component.
                this.enabled = false;
                return true;
            }


            // Example: with a target of 20, fewer than 10 remaining cans triggers the respawn.
            // hasSpawn limits this to once.
            if (m_remainCount < m_targetNum * 0.5f)
            {
                if (hasSpawn)
                {
                    return false;
                }
                hasSpawn = true;
                // Zeroes the remaining count before clearing the spawned objects and restarting
                // the spawns.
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
            // Return makes JudgeGameMode return false from then on.
            m_spawnState = SpawnState.Return;
        }

        public void ProcessToReSpawn()
        {
            // Resets the base data, plays a guide voice line, sets the state to Yes and spins the
            // turntables back up to 80 before spawning again.
            ResetAllData();
            SoundPlayManager.PlayGuideSound(PartyGuideSounds.击中好多罐子呀继续加油);
            m_spawnState = SpawnState.Yes;
            Singleton<CanSpawnManager>.Instance.m_upTurntable.TurnSpeed(80, false);
            Singleton<CanSpawnManager>.Instance.m_downTurntable.TurnSpeed(80, false);
            StartCoroutine(m_dNStage, 0.4f);
            StartCoroutine(m_uPStage, 1f);
        }
    }
}

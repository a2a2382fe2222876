/*
 * Spawns ball prefabs at m_spawnPoint and keeps them in m_bolwingQueue in spawn order. AddQueue
 * appends, while GetPeek and RemoveQueue work on index 0. SpawnBalls picks the buff type: a
 * pending star mode yields one 分身球, otherwise GameManager.m_type is given to every third ball. The
 * manager also listens for the notification Blowing.ShootBall sends, to hide a block briefly. The
 * L and N keys spawn two default balls and switch the front ball to 分身球.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace ShootCanGame
{
    public class BlowingManager : Singleton<BlowingManager>
    {
        public int m_ballCount = 0;
        public bool m_isStar = false;
        /// <summary>
        /// Ball prefabs
        /// </summary>
        public GameObject m_ballPrefabs;
        public GameObject m_spawnPoint;
        public GameObject m_referencePoint;
        public GameObject[] m_positionMessage;
        public GameObject[] m_allBlockList;
        public GameObject[] m_starFlyPosition;
        public List<GameObject> m_bolwingQueue = new List<GameObject>();

        public void Start()
        {
            // Paired with the Unwatch in OnDestroy, so the handler does not outlive this object.
            GNotify.GAME.Watch("隐藏挡板", ShowBlock);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            GNotify.GAME.Unwatch("隐藏挡板", ShowBlock);
        }

        public void ShowBlock()
        {
            // Requires at least two entries in m_allBlockList. Each shot hides block 1 for 0.8 s.
            m_allBlockList[1].SetActive(false);
            DOVirtual.DelayedCall(0.8f, () => m_allBlockList[1].SetActive(true));
        }

        public IEnumerator SpawnDefaultBalls()
        {
            int i = 0;
            // Spawns two balls 1.6 s apart. Each waits 0.1 s after instantiation before
            // OnItialAllObject runs.
            while (i < 2)
            {
                GameObject blowing = Utility.InstantiateDefaultGO(this.m_ballPrefabs, this.m_spawnPoint, null);
                this.AddQueue(blowing);
                yield return new WaitForSeconds(0.1f);
                blowing.GetComponent<BaseBallAttribute>().OnItialAllObject(this.m_referencePoint);

                yield return new WaitForSeconds(1.5f);
                i++;
            }
        }

        public void SetStarMode(bool isStar)
        {
            m_isStar = isStar;
        }

        public void SpawnBalls(BowlingBUFFType m_buffType = BowlingBUFFType.普通)
        {
            if (m_isStar)
            {
                // Star mode is one-shot: it is cleared as soon as it yields one 分身球.
                m_isStar = false;
                m_buffType = BowlingBUFFType.分身球;
            }
            else
            {
                if (Singleton<GameManager>.Instance.m_type != BowlingBUFFType.普通)
                {
                    //产生好球
                    m_ballCount++;
                    // The counter advances only while GameManager.m_type is not 普通. Calls one and
                    // two give 普通, call three gives m_type and resets the count.
                    if (m_ballCount >= 3)
                    {
                        m_buffType = Singleton<GameManager>.Instance.m_type;
                        m_ballCount = 0;
                    }
                    else
                    {
                        m_buffType = BowlingBUFFType.普通;
                    }
                }
            }

            GameObject blowing = Utility.InstantiateDefaultGO(this.m_ballPrefabs, this.m_spawnPoint, null);
            this.AddQueue(blowing);
            blowing.GetComponent<BaseBallAttribute>().SwitchBall(m_buffType);
            blowing.GetComponent<BaseBallAttribute>().OnItialAllObject(this.m_referencePoint);
        }

        public GameObject GetPeek()
        {
            // Indexing an empty queue throws ArgumentOutOfRangeException, and so does RemoveQueue
            // on an empty queue.
            GameObject blowing = m_bolwingQueue[0];
            return blowing.GetComponent<BaseBallAttribute>().m_activeGameObject;
        }

        public GameObject GetIndexObject(int index)
        {
            return m_bolwingQueue[index];
        }

        public void AddQueue(GameObject obj)
        {
            this.m_bolwingQueue.Add(obj);
        }

        public void RemoveQueue()
        {
            this.m_bolwingQueue.RemoveAt(0);
        }

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.L))
            {
                StartCoroutine(SpawnDefaultBalls());
            }
            if (Input.GetKeyDown(KeyCode.N))
            {
                ReplaceBallType(BowlingBUFFType.分身球);
            }
        }

        /// <summary>
        /// The default index 0 targets the front ball.
        /// </summary>
        public void ReplaceBallType(BowlingBUFFType m_buffType, int index = 0)
        {
            m_bolwingQueue[index].GetComponent<BaseBallAttribute>().SwitchBall(m_buffType);
        }

        /// <summary>
        /// 设置刷新时，使球体动起来
        /// </summary>
        public void SetActiveRefreshUpdate()
        {
            // Applies SetActiveRigdbody to every queued ball.
            foreach (var o in m_bolwingQueue)
            {
                o.GetComponent<BaseBallAttribute>().SetActiveRigdbody();
            }
        }
    }
}

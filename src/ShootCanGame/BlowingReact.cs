/*
 * Tracks one can on a turntable. Start records its starting height and local position. Update
 * flags the can once it has moved far enough, then destroys it after a short countdown. Ball hits
 * play the CansForce effect; fire balls, or a first hit on a can that has children, hide the ice
 * pieces around it. OnDestroy reports the loss to CanSpawnManager's m_point, which recounts,
 * judges the stage and updates the progress slider.
 */
using UnityEngine;

namespace ShootCanGame
{
    public class BlowingReact : MonoBehaviour
    {
        /// <summary>
        /// Set in Start when the can has any child. After a non-fire ball first clears the ice,
        /// later hits only play the break music.
        /// </summary>
        private bool isHasFreeze = false;
        //When deleting the conditions - returning home
        public float m_height;
        /// <summary>
        /// Start overwrites this value with 0.5.
        /// </summary>
        public float m_timeToDestroy = 1.5f;
        //Judge has square expanded
        public float m_margain;
        private float m_originHeight;
        private Vector3 m_originLocalPosition;
        private bool m_isCountTime;
        private Transform m_myTransform;
        private int m_fireHitCount;

        public void Start()
        {
            m_myTransform = transform;
            m_originHeight = transform.position.y;
            m_originLocalPosition = transform.localPosition;
            m_rigidbody = null;
            if (transform.childCount > 0)
            {
                isHasFreeze = true;
            }
            m_timeToDestroy = 0.5f;
        }

        private bool isHasAddRigidbody = false;
        private Rigidbody m_rigidbody;
        public void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Player")
            {
                // The null check comes after the tag check.
                if (collision.gameObject == null) {return;}

                if (collision.gameObject.GetComponent<BallTag>() != null)
                {
                    // Requires a CansForce component on this can or on one of its parents.
                    this.transform.GetComponentInParent<CansForce>().PlayEffect();
                    if (collision.gameObject.GetComponent<BallTag>().m_buffType == BowlingBUFFType.火球)
                    {
                        // Every fire ball clears the ice, even on a can with no children.
                        m_fireHitCount++;
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.火球击中);
                        Singleton<ControlMusic>.Instance.PlayBreakMusic();
                        DisolveFreeze(transform);
                    }
                    else
                    {
                        if (isHasFreeze)
                        {
                            SoundPlayManager.PlayEffectSound(PartyEffectSounds.击中冰罐子);
                            DisolveFreeze(transform);
                            isHasFreeze = false;
                        }
                        else
                        {
                            Singleton<ControlMusic>.Instance.PlayBreakMusic();
                        }
                    }
                }
            }
        }

        public void Update()
        {
            // Example: starting y is 1.0 and m_height is 0.3. At y 0.6 the difference is 0.4 >
            // 0.3, so the countdown starts, and nothing ever cancels it.
            if (Mathf.Abs(m_myTransform.position.y - m_originHeight) > m_height)
            {
                m_isCountTime = true;
            }
            if (Vector3.Distance(m_myTransform.localPosition, m_originLocalPosition) >= 0.55f)
            {
                // Moving 0.55 local units from the start also switches the layer, even without a
                // countdown.
                gameObject.layer = 9;
            }

            if (m_isCountTime)
            {
                gameObject.layer = 9;
                m_timeToDestroy -= Time.deltaTime;
                if (m_timeToDestroy < 0)
                {
                    Destroy(gameObject);
                }
            }
        }

        public void DisolveFreeze(Transform m_target)
        {
            // Searches the parent's whole hierarchy, so the ice pieces on sibling objects are
            // found too. Inactive objects are not returned, so pieces already hidden are skipped.
            foreach (var o in m_target.parent.GetComponentsInChildren<Transform>())
            {
                if (o.gameObject.name.Contains(BlowingStaticTag.m_icecans))
                {
                    o.gameObject.SetActive(false);
                }
            }
        }

        public void OnDestroy()
        {
            // The count happens only while m_point's state is None; a missing CanSpawnManager also
            // skips it.
            if (CanSpawnManager.Instance == null || CanSpawnManager.Instance.m_point.m_spawnState != SpawnState.None) { return; }
            // One destroyed can adds one to the current count and removes one from the remaining
            // count, then the stage is judged.
            CanSpawnManager.Instance.m_point.m_currentCount++;
            CanSpawnManager.Instance.m_point.m_remainCount--;
            CanSpawnManager.Instance.m_point.JudgeGameMode();
            CanvaManager.Instance.m_sliderControl.SetCurrentProcess();
            GameManager.Instance.CreatTrailLine(this.transform);
        }
    }
}

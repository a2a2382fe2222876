using DG.Tweening;
using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// Runs the bowling game: the aim thresholds, the buff the party unlocked, the first balls and
    /// the trail of each fallen can.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        /// <summary>
        /// A throw is a soft lob when the swipe is under this share of the screen's height...
        /// </summary>
        public float x = 0.2f;
        /// <summary>
        /// ...and it is released under this height above the aim origin.
        /// </summary>
        public float y = 0.6f;
        /// <summary>
        /// Sideways speed for the aim angle.
        /// </summary>
        public float FACTOR1 = 1f;
        /// <summary>
        /// The buff every third ball carries: the last one unlocked at the party, else 普通.
        /// </summary>
        public BowlingBUFFType m_type = BowlingBUFFType.普通;
        /// <summary>
        /// No ball can be dragged while set.
        /// </summary>
        public bool isStopAllDragBall;
        public CanvaManager m_canvasManager;
        public GameObject m_trailLine;
        public Transform m_trailTarget;

        private void Awake()
        {
            if (CommonData.UnlockedBowlingBuffs != null && CommonData.UnlockedBowlingBuffs.Count > 0)
            {
                m_type = CommonData.UnlockedBowlingBuffs[CommonData.UnlockedBowlingBuffs.Count - 1];
            }
        }

        private void Start()
        {
            StartCoroutine(BlowingManager.Instance.SpawnDefaultBalls());
        }

        /// <summary>
        /// A trail flies from the fallen can to the progress slider.
        /// </summary>
        public void CreatTrailLine(Transform target)
        {
            GameObject _line = Instantiate(m_trailLine, target.position, Quaternion.identity);
            _line.transform.DOMove(m_trailTarget.position, 0.5f).OnComplete(() => Destroy(_line));
        }
    }
}

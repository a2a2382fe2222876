using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// A ball in the queue: one model per buff, of which the shown one is thrown.
    /// </summary>
    public class BaseBallAttribute : MonoBehaviour
    {
        /// <summary>
        /// The models, each with its BallTag.
        /// </summary>
        public GameObject[] m_balls;
        /// <summary>
        /// The model shown.
        /// </summary>
        public GameObject m_activeGameObject;

        /// <summary>
        /// Shows the model of the buff.
        /// </summary>
        public void SwitchBall(BowlingBUFFType buffType)
        {
            foreach (GameObject o in m_balls)
            {
                bool _isType = o.GetComponent<BallTag>().m_buffType == buffType;
                o.SetActive(_isType);
                if (_isType)
                {
                    m_activeGameObject = o;
                }
            }
        }

        /// <summary>
        /// Aims every model at the reference point and sends it to the ball's place in the queue;
        /// the front ball can be dragged.
        /// </summary>
        public void OnItialAllObject(GameObject referencePoint)
        {
            int _index = BlowingManager.Instance.m_bolwingQueue.IndexOf(gameObject);
            foreach (GameObject o in m_balls)
            {
                Blowing _blowing = o.GetComponent<Blowing>();
                _blowing.OnitialBolwing(_index, referencePoint, OnShoot);
                _blowing.Init(BlowingManager.Instance.m_positionMessage[_index].transform.position);
                _blowing.canDragBall = _index == 0;
            }
        }

        /// <summary>
        /// Lets the shown model's rigidbody move.
        /// </summary>
        public void SetActiveRigdbody()
        {
            m_activeGameObject.GetComponent<Rigidbody>().isKinematic = false;
        }

        /// <summary>
        /// Thrown: the balls behind move up and a new one joins the queue.
        /// </summary>
        private void OnShoot()
        {
            BlowingManager _manager = BlowingManager.Instance;
            _manager.RemoveQueue();
            for (int i = 0; i < _manager.m_bolwingQueue.Count; i++)
            {
                _manager.GetIndexObject(i).GetComponent<BaseBallAttribute>().OnItialAllObject(_manager.m_referencePoint);
            }
            _manager.SpawnBalls();
        }
    }
}

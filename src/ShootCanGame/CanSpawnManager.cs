using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// The two turntables with their spawn nodes and the levels: plays each level in turn, then
    /// goes back to the beach party.
    /// </summary>
    public class CanSpawnManager : Singleton<CanSpawnManager>
    {
        public TurnPan m_upTurntable;
        public TurnPan m_downTurntable;
        /// <summary>
        /// The upper turntable's nodes.
        /// </summary>
        public List<SpawnNode> m_uspawnNode;
        /// <summary>
        /// The lower turntable's nodes.
        /// </summary>
        public List<SpawnNode> m_spawnNode;
        /// <summary>
        /// The level being played.
        /// </summary>
        public BaseBolwingMode m_point;
        /// <summary>
        /// The levels in order.
        /// </summary>
        public BaseBolwingMode[] m_levels;
        public GameObject m_starPrefab;

        private void Start()
        {
            m_point = m_levels[0];
            m_point.StartStage();
        }

        /// <summary>
        /// The level reached its target: the next level starts, or after the last the beach party
        /// opens again.
        /// </summary>
        public void SucceessStage()
        {
            m_point.OnDisableGameLevel();
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.打罐子礼花);
            int _next = System.Array.IndexOf(m_levels, m_point) + 1;
            if (_next < m_levels.Length)
            {
                m_point = m_levels[_next];
                m_point.StartStage();
                CanvaManager.Instance.m_sliderControl.SetCurrentProcess();
            }
            else
            {
                GameManager.Instance.isStopAllDragBall = true;
                LoadingScene.Load(ProjectSceneEnum.沙滩派对);
            }
        }

        /// <summary>
        /// A star rises from the upper node and flies along the star path to the balls; then the
        /// next ball splits.
        /// </summary>
        public void SpawnStar(int index)
        {
            GameObject _star = Utility.InstantiateDefaultGO(m_starPrefab, m_uspawnNode[index].gameObject, null);
            GameObject[] _points = BlowingManager.Instance.m_starFlyPosition;
            Vector3[] _path = new Vector3[_points.Length];
            for (int i = 0; i < _points.Length; i++)
            {
                _path[i] = _points[i].transform.position;
            }
            _star.transform.DOPath(_path, 1.5f).OnComplete(() =>
            {
                BlowingManager.Instance.SetStarMode(true);
                Destroy(_star);
            });
        }
    }
}

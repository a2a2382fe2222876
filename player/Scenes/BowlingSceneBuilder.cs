/*
 * Builds the bowling scene in one pass. Build places markers, arrow, floor and turntables along
 * the x line of AimOrigin, then wires every piece into the manager that owns it: BlowingManager,
 * CanSpawnManager, CanvaManager and GameManager. BallPrefab, CanPrefab and Turntable each return a
 * finished object that Build stores on a manager field, and Sphere serves only BallPrefab. Order
 * matters where one piece reads another: the canvas exists before the guide and slider are
 * parented to it, and CanvaManager exists before GameManager takes it.
 */
using System.Collections.Generic;
using ShootCanGame;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The bowling scene: the camera looking down the alley (-z), the balls' places, the aiming
    /// arrow, two turntables with their spawn nodes and cans, the two levels, the floor and the UI.
    /// </summary>
    public static class BowlingSceneBuilder
    {
        /// <summary>
        /// The aim origin Blowing measures the finger from.
        /// </summary>
        public static readonly Vector3 AimOrigin = new Vector3(1.3325f, 0.544f, -0.71f);

        public static void Build()
        {
            Camera _camera = SceneKit.MainCamera(new Vector3(AimOrigin.x, 1, 2), false, 60);
            // Turning 180 degrees about y points the camera down -z, so from z = 2 it looks past
            // the aim origin (z = -0.71) toward the turntables at z = -5 and -6.6.
            _camera.transform.rotation = Quaternion.Euler(0, 180, 0);

            BlowingManager _balls = SceneKit.Obj<BlowingManager>("BlowingManager");
            _balls.m_spawnPoint = SceneKit.Obj("SpawnPoint", null, new Vector3(2.2f, 0.5f, -0.5f));
            // Every marker that lies on the alley takes AimOrigin.x, so the reference point, shoot
            // point, blocks, star's rise point and both turntables share the one line x = 1.3325.
            _balls.m_referencePoint = SceneKit.Obj("ReferencePoint", null, new Vector3(AimOrigin.x, -0.62f, -5));
            // The shoot point sits exactly at AimOrigin, the same place as the RotateArrow made
            // below, so the arrow pivots where the ball is shot from.
            _balls.m_positionMessage = new[] { SceneKit.Obj("ShootPoint", null, AimOrigin), SceneKit.Obj("WaitPoint", null, new Vector3(1.75f, 0.5f, -0.6f)) };
            _balls.m_allBlockList = new[] { SceneKit.Obj("Block0", null, new Vector3(AimOrigin.x, 0, -1.6f)), SceneKit.Obj("Block1", null, new Vector3(AimOrigin.x, 0.2f, -1.5f)) };
            // The second star place reuses the SpawnPoint object rather than a new marker, so
            // moving SpawnPoint also moves that end of the star's flight.
            _balls.m_starFlyPosition = new[] { SceneKit.Obj("StarUp", null, new Vector3(AimOrigin.x, 2, -5)), _balls.m_spawnPoint };
            _balls.m_ballPrefabs = BallPrefab();

            RotateArrow _arrow = SceneKit.Obj<RotateArrow>("RotateArrow", null, AimOrigin);
            // x1 gets 0.71, the aim origin's z with its sign flipped.
            _arrow.x1 = -AimOrigin.z;
            // The arrow starts hidden, as a child at the RotateArrow's own origin.
            _arrow.m_arrow = SceneKit.Obj("Arrow", _arrow.transform, default, false);
            SceneKit.Obj<ControlMusic>("ControlMusic");
            // The 20 by 1 by 20 box is centred at y = -1.5, so its top face lies at y = -1, below
            // both turntables (y 0 and 0.5).
            SceneKit.Box(SceneKit.Obj("Floor", null, new Vector3(AimOrigin.x, -1.5f, -5)), new Vector3(20, 1, 20));

            CanSpawnManager _cans = SceneKit.Obj<CanSpawnManager>("CanSpawnManager");
            // Index 0 is the plain can and index 1 the ice can; both turntables get this one
            // array, so every spawn node can draw either kind.
            GameObject[] _canPrefabs = { CanPrefab("Can", false), CanPrefab("IceCan", true) };
            // The lower table: an 8-node ring of radius 0.7 on a 1.8-wide box, its nodes written
            // straight into m_spawnNode through the out argument.
            _cans.m_downTurntable = Turntable("DownTurntable", new Vector3(AimOrigin.x, 0, -5), 1.8f, 0.7f, 8, _canPrefabs, out _cans.m_spawnNode);
            // The upper table stands 0.5 higher and 1.6 further down the alley, smaller: 5 nodes
            // on a 0.3 ring on a 0.9 box, its nodes going to m_uspawnNode.
            _cans.m_upTurntable = Turntable("UpTurntable", new Vector3(AimOrigin.x, 0.5f, -6.6f), 0.9f, 0.3f, 5, _canPrefabs, out _cans.m_uspawnNode);
            // Both level objects are children of the CanSpawnManager; m_levels lists them in this
            // order, Level1 (target 15) before Level3 (target 20).
            BolwingModeOne _one = SceneKit.Obj<BolwingModeOne>("Level1", _cans.transform);
            _one.m_targetNum = 15;
            BolwingModeThird _three = SceneKit.Obj<BolwingModeThird>("Level3", _cans.transform);
            _three.m_targetNum = 20;
            _cans.m_levels = new BaseBolwingMode[] { _one, _three };
            // The star is made at the origin and what Host.AsAsset returns is kept as
            // m_starPrefab.
            _cans.m_starPrefab = Host.AsAsset(SceneKit.Obj("Star"));

            Canvas _canvas = SceneKit.OverlayCanvas("UICanvas");
            CanvaManager _ui = SceneKit.Obj<CanvaManager>("CanvaManager");
            _ui.m_guide = SceneKit.UIImage("Guide", _canvas.transform, new Vector2(0, -200), new Vector2(150, 150)).gameObject;
            // The slider component is added to the image's own GameObject, and its Fill child
            // below has the same 800 by 60 size.
            _ui.m_sliderControl = SceneKit.UIImage("ProgressSlider", _canvas.transform, new Vector2(0, 480), new Vector2(800, 60)).gameObject.AddComponent<SliderControl>();
            _ui.m_sliderControl.m_fill = SceneKit.UIImage("Fill", _ui.m_sliderControl.transform, Vector2.zero, new Vector2(800, 60));
            // A fill amount of 0 makes the progress bar start empty.
            _ui.m_sliderControl.m_fill.fillAmount = 0;

            GameManager _game = SceneKit.Obj<GameManager>("GameManager");
            _game.m_canvasManager = _ui;
            _game.m_trailLine = Host.AsAsset(SceneKit.Obj("TrailLine"));
            // Only the Transform of the trail target is kept.
            _game.m_trailTarget = SceneKit.Obj("TrailTarget", null, new Vector3(AimOrigin.x, 1.9f, -0.5f)).transform;
        }

        /// <summary>
        /// A ball with one model per buff, 普通 shown; the split ball carries three small balls.
        /// </summary>
        private static GameObject BallPrefab()
        {
            BaseBallAttribute _ball = SceneKit.Obj<BaseBallAttribute>("Ball");
            List<GameObject> _models = new List<GameObject>();
            // The loop steps the enum's value by one from 普通 up to 分身球 inclusive, so one model is
            // made per value in that range, and m_balls keeps that value order.
            for (BowlingBUFFType i = BowlingBUFFType.普通; i <= BowlingBUFFType.分身球; i++)
            {
                GameObject _model = Sphere(i.ToString(), _ball.transform, i, 0.12f, false);
                _model.SetActive(i == BowlingBUFFType.普通);
                // Sphere gives a collider and a rigidbody but no renderer, so one is added here.
                _model.AddComponent<MeshRenderer>();
                Blowing _blowing = _model.AddComponent<Blowing>();
                _blowing.BallModel = _model;
                _blowing.isSpawnMoreBall = i == BowlingBUFFType.分身球;
                if (i == BowlingBUFFType.变大球)
                {
                    // With scale 1.5 the 0.12 collider radius acts as 0.18 in the world.
                    _model.transform.localScale = Vector3.one * 1.5f;
                }
                if (_blowing.isSpawnMoreBall)
                {
                    // The split container starts hidden, and its LifeTime is set to 3.
                    GameObject _split = SceneKit.Obj("SplitBalls", _model.transform, default, false);
                    _split.AddComponent<LifeTime>().m_lifeTime = 3;
                    for (int j = 0; j < 3; j++)
                    {
                        // The three small balls get radius 0.08 and gravity on, so unlike the main
                        // models they are not kinematic; they carry the 分身球 buff too.
                        Sphere("SmallBall" + j, _split.transform, i, 0.08f, true);
                    }
                }
                _models.Add(_model);
            }
            _ball.m_balls = _models.ToArray();
            _ball.m_activeGameObject = _models[0];
            // The prefab returned is whatever Host.AsAsset gives for the ball's GameObject.
            return Host.AsAsset(_ball.gameObject);
        }

        /// <summary>
        /// A ball model: tagged and layered Player, a sphere with a rigidbody and its buff.
        /// </summary>
        private static GameObject Sphere(string name, Transform parent, BowlingBUFFType buff, float radius, bool useGravity)
        {
            GameObject _item = SceneKit.Obj(name, parent);
            _item.tag = "Player";
            // The layer number is looked up by name each time rather than fixed.
            _item.layer = LayerMask.NameToLayer("Player");
            _item.AddComponent<SphereCollider>().radius = radius;
            Rigidbody _body = _item.AddComponent<Rigidbody>();
            _body.useGravity = useGravity;
            // Gravity and kinematic always go opposite ways: the main models (false) are kinematic
            // and moved only by code, while the split balls (true) are simulated.
            _body.isKinematic = !useGravity;
            _item.AddComponent<BallTag>().m_buffType = buff;
            return _item;
        }

        /// <summary>
        /// A can: its root with the hit effect, the can body that falls, in ice for the ice can.
        /// </summary>
        private static GameObject CanPrefab(string name, bool isIce)
        {
            CansForce _can = SceneKit.Obj<CansForce>(name);
            _can.m_effect = SceneKit.Effect("HitEffect", _can.transform);
            // Lifting the 0.3-tall body by 0.15, half its height, puts its bottom at the can
            // root's origin.
            GameObject _body = SceneKit.Obj("CanBody", _can.transform, new Vector3(0, 0.15f, 0));
            SceneKit.Box(_body, new Vector3(0.25f, 0.3f, 0.25f));
            _body.AddComponent<Rigidbody>().mass = 0.2f;
            // m_height gets the same 0.15 as the body's lift.
            _body.AddComponent<BlowingReact>().m_height = 0.15f;
            if (isIce)
            {
                // The ice marker is a child of the body named by BlowingStaticTag.m_icecans; the
                // plain can has none.
                SceneKit.Obj(BlowingStaticTag.m_icecans, _body.transform);
            }
            return Host.AsAsset(_can.gameObject);
        }

        /// <summary>
        /// A turntable (a flat box) with its freeze effect and its spawn nodes in a ring on top.
        /// </summary>
        private static TurnPan Turntable(string name, Vector3 position, float size, float radius, int nodes, GameObject[] canPrefabs, out List<SpawnNode> spawnNodes)
        {
            TurnPan _pan = SceneKit.Obj<TurnPan>(name, null, position);
            // The turntable is a box 0.2 thick, as wide and deep as size.
            SceneKit.Box(_pan.gameObject, new Vector3(size, 0.2f, size));
            // The freeze effect starts hidden.
            _pan.m_freezeEffect = SceneKit.Obj("FreezeEffect", _pan.transform, default, false);
            spawnNodes = new List<SpawnNode>();
            for (int i = 0; i < nodes; i++)
            {
                // Nodes are spaced evenly round the ring: with 8 nodes and radius 0.7, node 0
                // (angle 0) sits at (0, 0.1, 0.7) and node 2 (angle pi/2) at (0.7, 0.1, 0); with 5
                // nodes the step is 72 degrees.
                float _angle = Mathf.PI * 2 * i / nodes;
                // The y of 0.1 is half the box's 0.2 thickness, so each node sits on the table's
                // top face.
                SpawnNode _node = SceneKit.Obj<SpawnNode>("SpawnNode" + i, _pan.transform, new Vector3(Mathf.Sin(_angle) * radius, 0.1f, Mathf.Cos(_angle) * radius));
                // Every node gets the same array reference, not a copy.
                _node.m_cansPrefab = canPrefabs;
                spawnNodes.Add(_node);
            }
            return _pan;
        }
    }
}

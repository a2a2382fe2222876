/*
 * Builds the loading scene in code: a camera, a progress controller holding the toy and an array
 * of drum items, and a LoadingScene that is handed that controller. Each drum gets intact and
 * broken children, an effect, its own AudioSource and two clips loaded from Resources.
 */
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The loading scene: the loader, its progress controller, three drums and the toy.
    /// </summary>
    public static class LoadingSceneBuilder
    {
        public const int DrumCount = 3;

        public static void Build()
        {
            SceneKit.MainCamera(new Vector3(0, 1, -10), false, 60);

            LoadingSceneProgressController _progress = SceneKit.Obj<LoadingSceneProgressController>("ProgressController");
            GameObject _toy = SceneKit.Obj("Toy", null, new Vector3(0, 1.2f, 0), false);
            // Zero scale makes the toy draw nothing until something scales it up.
            _toy.transform.localScale = Vector3.zero;
            _progress.Toy = _toy.transform;
            _progress.Drums = new LoadingSceneDrumItem[DrumCount];
            for (int i = 0; i < DrumCount; i++)
            {
                // Drums sit 3 apart and are centred on x 0: i = 0, 1 and 2 give x -3, 0 and 3,
                // each a child of the progress controller.
                LoadingSceneDrumItem _drum = SceneKit.Obj<LoadingSceneDrumItem>("Drum" + (i + 1), _progress.transform, new Vector3((i - 1) * 3, 0.55f, 0));
                _drum.IntactDrum = SceneKit.Obj("IntactDrum", _drum.transform);
                _drum.BrokenDrum = SceneKit.Obj("BrokenDrum", _drum.transform, default, false);
                _drum.BrokenEffect = SceneKit.Effect("BrokenEffect", _drum.transform);
                _drum.EffectAudioSource = _drum.gameObject.AddComponent<AudioSource>();
                _drum.ToySound = Resources.Load<AudioClip>("Sounds/Loading/玩具出现");
                _drum.BombSound = Resources.Load<AudioClip>("Sounds/Loading/鼓爆炸");
                _progress.Drums[i] = _drum;
            }

            LoadingScene _loading = SceneKit.Obj<LoadingScene>("LoadingScene");
            _loading.ProgressController = _progress;
        }
    }
}

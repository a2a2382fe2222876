/*
 * Builds a dance stage for one party type. Build picks that party's clothes and songs, sets up the
 * camera, then fills one PartyDanceGameManager with three dance places, one dancer per
 * CharactersEnum value, one effect per non-None PartyDanceEffectEnum value and one song per row of
 * Songs, and ends by storing what UI returns. UI builds the note buttons from three sources: six
 * click buttons placed by Place, one drag item per Drags row and one arc item per Circles row, all
 * of whose screen points come from Place. Each drag or circle type a song uses (LeftDrag, 滑动36,
 * MoveLeftCricle, 滑动圆36) has a row in Drags or Circles.
 */
using System;
using System.Collections.Generic;
using Party;
using Party.Dance;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// A party's dance stage: the three dance places, the dancers, the songs with their notes and
    /// camera moves, the note buttons, the hearts bar, the character list and the guide.
    /// </summary>
    public static class DanceStageSceneBuilder
    {
        /// <summary>
        /// Only 沙滩派对 uses these; any other party gets HalloweenClothes and Halloween song names.
        /// </summary>
        private static readonly CharacterClothesEnum[] BeachClothes = { CharacterClothesEnum.Default, CharacterClothesEnum.套装1, CharacterClothesEnum.套装2 };

        private static readonly CharacterClothesEnum[] HalloweenClothes = { CharacterClothesEnum.Default, CharacterClothesEnum.南瓜装, CharacterClothesEnum.魔法装, CharacterClothesEnum.海盗装, CharacterClothesEnum.恶魔装 };

        /// <summary>
        /// Each song's notes: seconds from its start, button, seconds its ring runs, reversed drag.
        /// </summary>
        private static readonly (float Time, PartyDanceButtonEnum Button, float Show, bool Reverse)[][] Songs =
        {
            new[] { (2f, PartyDanceButtonEnum.按钮1, 2f, false), (4f, PartyDanceButtonEnum.按钮3, 2f, false), (6f, PartyDanceButtonEnum.LeftDrag, 3f, false), (10f, PartyDanceButtonEnum.按钮5, 2f, false), (12f, PartyDanceButtonEnum.MoveLeftCricle, 4f, false), (17f, PartyDanceButtonEnum.按钮6, 2f, false) },
            new[] { (2f, PartyDanceButtonEnum.按钮2, 2f, false), (4f, PartyDanceButtonEnum.按钮4, 2f, false), (6f, PartyDanceButtonEnum.滑动36, 3f, true), (10f, PartyDanceButtonEnum.按钮6, 2f, false), (12f, PartyDanceButtonEnum.滑动圆36, 4f, false), (17f, PartyDanceButtonEnum.按钮1, 2f, false) },
        };

        /// <summary>
        /// The straight drags and the half-circle drags (side -1 round the left, 1 round the right)
        /// between the button places 1 2 3 (top row) and 4 5 6.
        /// </summary>
        private static readonly (PartyDanceButtonEnum Type, int From, int To)[] Drags =
        {
            (PartyDanceButtonEnum.LeftDrag, 1, 4), (PartyDanceButtonEnum.滑动16, 1, 6), (PartyDanceButtonEnum.滑动31, 3, 1),
            (PartyDanceButtonEnum.滑动34, 3, 4), (PartyDanceButtonEnum.滑动36, 3, 6), (PartyDanceButtonEnum.滑动64, 6, 4),
        };

        /// <summary>
        /// Both arcs run straight down one column (1 to 4, 3 to 6), so each arc's diameter is the
        /// 250-pixel gap between the rows.
        /// </summary>
        private static readonly (PartyDanceButtonEnum Type, int From, int To, int Side)[] Circles =
        {
            (PartyDanceButtonEnum.MoveLeftCricle, 1, 4, -1), (PartyDanceButtonEnum.滑动圆36, 3, 6, 1),
        };

        /// <summary>
        /// Each song's last camera node moves back to this point, so the camera ends each song
        /// where Build first places it.
        /// </summary>
        private static readonly Vector3 CameraStart = new Vector3(0, 2, -8);

        /// <summary>
        /// The stage of the party, with that party's clothes in the list.
        /// </summary>
        public static void Build(PartyTypeEnum party)
        {
            CharacterClothesEnum[] _clothes = party == PartyTypeEnum.沙滩派对 ? BeachClothes : HalloweenClothes;
            Camera _main = SceneKit.MainCamera(CameraStart, false, 40);
            SceneKit.Events();
            PartySceneKit.ClothManager(_clothes);

            PartyDanceGameManager _game = SceneKit.Obj<PartyDanceGameManager>("DanceGameManager");
            // The animator hash and the dance camera are added to the manager's own GameObject,
            // and the dance camera drives the main camera made above.
            _game.AnimHash = _game.gameObject.AddComponent<PartyDanceCharacterAnimatorHash>();
            _game.DanceCamera = _game.gameObject.AddComponent<PartyDanceCamera>();
            _game.DanceCamera.DanceCamera = _main;
            _game.Positions = new List<GameObject>();
            _game.DancePositionEffects = new ParticleSystem[3];
            for (int i = 0; i < 3; i++)
            {
                // The three places stand at x = -2, 0 and 2, (i - 1) * 2; Positions[i] and
                // DancePositionEffects[i] are paired by index.
                _game.Positions.Add(SceneKit.Obj("DancePosition" + i, null, new Vector3((i - 1) * 2, 0, 0)));
                _game.DancePositionEffects[i] = SceneKit.Effect("PositionEffect", _game.Positions[i].transform);
            }
            _game.DanceStageEffects = new[] { SceneKit.Effect("StageEffect0", null), SceneKit.Effect("StageEffect1", null) };
            _game.Characters = new List<PartyDanceCharacter>();
            // One dancer is made for each CharactersEnum value, in the order Enum.GetValues gives.
            foreach (CharactersEnum _type in Enum.GetValues(typeof(CharactersEnum)))
            {
                _game.Characters.Add(Dancer(_type));
            }
            List<PartyDanceEffect> _effects = new List<PartyDanceEffect>();
            List<PartyDanceExhibitionEffectItem> _shows = new List<PartyDanceExhibitionEffectItem>();
            foreach (PartyDanceEffectEnum _type in Enum.GetValues(typeof(PartyDanceEffectEnum)))
            {
                // None makes neither an effect nor an exhibition item, so both lists hold one
                // entry fewer than the enum has values.
                if (_type != PartyDanceEffectEnum.None)
                {
                    PartyDanceEffect _effect = SceneKit.Obj<PartyDanceEffect>(_type.ToString());
                    _effect.EffectType = _type;
                    _effect.Effect = _effect.gameObject.AddComponent<ParticleSystem>();
                    // The component is fetched back from the object Host.AsAsset returns, so the
                    // list holds that object's component rather than _effect.
                    _effects.Add(Host.AsAsset(_effect.gameObject).GetComponent<PartyDanceEffect>());
                    // The exhibition item's name is the effect's name with 展示 added.
                    PartyDanceExhibitionEffectItem _show = SceneKit.Obj<PartyDanceExhibitionEffectItem>(_type + "展示");
                    _show.DanceEffectType = _type;
                    _shows.Add(Host.AsAsset(_show.gameObject).GetComponent<PartyDanceExhibitionEffectItem>());
                }
            }
            _game.DanceEffectPrefab = _effects.ToArray();
            _game.SongList = new List<PartyDanceSongData>();
            for (int i = 0; i < Songs.Length; i++)
            {
                // The clip name is the party prefix, 舞曲 and the 1-based index, e.g. the second
                // beach song loads 沙滩舞曲2.
                _game.SongList.Add(Song((party == PartyTypeEnum.沙滩派对 ? "沙滩" : "万圣节") + "舞曲" + (i + 1), Songs[i]));
            }
            _game.UIManager = UI(_clothes, _shows.ToArray());
        }

        /// <summary>
        /// A song of 20 s with its notes; the camera swings left, then right, then back.
        /// </summary>
        private static PartyDanceSongData Song(string clip, (float Time, PartyDanceButtonEnum Button, float Show, bool Reverse)[] notes)
        {
            PartyDanceSongData _song = new PartyDanceSongData();
            _song.Song = Resources.Load<AudioClip>("Sounds/Dance/" + clip);
            // Each song is set to 20 seconds; the last note starts at 17 with a 2-second ring, so
            // every note ends by 19.
            _song.Song.SetLength(20);
            _song.SongNodes = new List<PartyDanceSongData.SongNodeInfo>();
            foreach (var _note in notes)
            {
                _song.SongNodes.Add(new PartyDanceSongData.SongNodeInfo { TimeNode = _note.Time, ButtonType = _note.Button, ShowTime = _note.Show, IsReverse = _note.Reverse });
            }
            // At 1 s the camera moves to x = -3 turned 20 degrees, at 8 s to x = 3 turned -20
            // degrees, and at 16 s back to CameraStart over 1 s, arriving at 17 s, when the last
            // note starts.
            _song.CameraNodes = new List<PartyDanceSongData.CameraNodeInfo>
            {
                new PartyDanceSongData.CameraNodeInfo { TimeNode = 1, TargetPosition = new Vector3(-3, 2, -7), TargetRotation = new Vector3(0, 20, 0), SwitchTime = 2 },
                new PartyDanceSongData.CameraNodeInfo { TimeNode = 8, TargetPosition = new Vector3(3, 2, -7), TargetRotation = new Vector3(0, -20, 0), SwitchTime = 2 },
                new PartyDanceSongData.CameraNodeInfo { TimeNode = 16, TargetPosition = CameraStart, TargetRotation = Vector3.zero, SwitchTime = 1 },
            };
            return _song;
        }

        /// <summary>
        /// A dancer: its Animator with the dance states, face, hat and hands.
        /// </summary>
        private static PartyDanceCharacter Dancer(CharactersEnum type)
        {
            PartyDanceCharacter _dancer = SceneKit.Obj<PartyDanceCharacter>(type.ToString());
            _dancer.CharacterType = type;
            _dancer.CharacterAnimator = SceneKit.Obj<PartyDanceCharacterAnimatorController>("Model", _dancer.transform);
            Transform _model = _dancer.CharacterAnimator.transform;
            // The Animator sits on the Model child, not on the dancer root, and is stored on the
            // animator controller.
            Animator _animator = _dancer.CharacterAnimator.CharacterAnimator = _model.gameObject.AddComponent<Animator>();
            // Idle is added first and is the only state given no fourth argument; Show alone gets
            // 2 as its second value.
            _animator.AddState("Idle", 1, true);
            _animator.AddState("Dance", 1, true, "Dance");
            _animator.AddState("Miss", 1, false, "Miss");
            _animator.AddState("End", 1, true, "End");
            _animator.AddState("Show", 2, false, "Show");
            _dancer.HideClothObjects = new[] { SceneKit.Obj("Face", _model) };
            _dancer.HatObject = new[] { SceneKit.Obj("Hat", _model) };
            _dancer.LeftHand = SceneKit.Obj("LeftHand", _model, new Vector3(-0.4f, 0.8f, 0)).transform;
            _dancer.RightHand = SceneKit.Obj("RightHand", _model, new Vector3(0.4f, 0.8f, 0)).transform;
            // The dancer returned is the component on the object Host.AsAsset returns, not _dancer
            // itself.
            return Host.AsAsset(_dancer.gameObject).GetComponent<PartyDanceCharacter>();
        }

        /// <summary>
        /// The UI: return and confirm buttons, the note buttons, the countdown, the hearts, the
        /// character list and the guide.
        /// </summary>
        private static PartyDanceUIManager UI(CharacterClothesEnum[] clothes, PartyDanceExhibitionEffectItem[] shows)
        {
            Camera _camera;
            // UICanvas hands back its camera through the out argument, and it becomes the UI
            // manager's UICamera.
            Canvas _canvas = PartySceneKit.UICanvas(out _camera);
            Transform _root = _canvas.transform;
            PartyGuideManager _guide = PartySceneKit.Guide(_root);
            // With raycastTarget off, the guide's mask and finger images are skipped by UI
            // raycasts, so they do not take touches from the buttons beneath them.
            _guide.MaskImage.raycastTarget = false;
            _guide.GuideFunger.GetComponent<Image>().raycastTarget = false;
            PartyDanceUIManager _ui = SceneKit.Obj<PartyDanceUIManager>("DanceUIManager", _root);
            _ui.UICamera = _camera;
            _ui.ExhibitionEffectItems = shows;
            _ui.ShowEffectEffect = SceneKit.Effect("ShowEffect", _ui.transform);
            _ui.ReturnButton = SceneKit.UIImage("ReturnButton", _root, new Vector2(-600, 320), new Vector2(100, 100)).gameObject;
            _ui.ConfirmSelectButton = SceneKit.UIImage("ConfirmSelectButton", _root, new Vector2(600, -60), new Vector2(100, 100)).gameObject;
            // The countdown image starts hidden.
            _ui.TimeCountdown = SceneKit.UIImage("TimeCountdown", _root, Vector2.zero, new Vector2(200, 200), false);
            _ui.ClickButtons = new List<PartyDanceUIButtonItem>();
            for (int i = 0; i < 6; i++)
            {
                // Enum values 0 to 5 are cast directly, and value i is placed at place i + 1, so
                // value 0 goes to the top-left place.
                _ui.ClickButtons.Add(Button((PartyDanceButtonEnum)i, _root, Place(i + 1)));
            }
            _ui.DragButtons = new List<PartyDanceUIButtonDragItem>();
            foreach (var _drag in Drags)
            {
                // Each drag gets a zero-size panel at the canvas centre, so the children's
                // positions below equal their place on the canvas.
                RectTransform _item = PartySceneKit.Panel(_drag.Type.ToString(), _root, Vector2.zero, Vector2.zero);
                PartyDanceUIButtonDragItem _line = _item.gameObject.AddComponent<PartyDanceUIButtonDragItem>();
                _line.ButtonType = _drag.Type;
                // The sliding knob starts hidden, at the drag's From place.
                _line.SliderImage = SceneKit.UIImage("Slide", _item, Place(_drag.From), new Vector2(40, 40), false);
                _line.SlideObject = _line.SliderImage.gameObject;
                _line.ItemTransfrom = _line.SliderImage.rectTransform;
                Ends(_item, _drag.Type, _drag.From, _drag.To, out _line.DragStart, out _line.DragEnd, out _line.DragStartTransfrom, out _line.DragEndTransfrom);
                _line.ShowEffect = SceneKit.Effect("ShowEffect", _item);
                _line.DisappearEffect = SceneKit.Effect("DisappearEffect", _item);
                _ui.DragButtons.Add(_line);
            }
            _ui.CircleDragItem = new List<PartyDanceUIButtonCircleDragItem>();
            foreach (var _circle in Circles)
            {
                RectTransform _item = PartySceneKit.Panel(_circle.Type.ToString(), _root, Vector2.zero, Vector2.zero);
                PartyDanceUIButtonCircleDragItem _arc = _item.gameObject.AddComponent<PartyDanceUIButtonCircleDragItem>();
                _arc.ButtonType = _circle.Type;
                Vector2 _from = Place(_circle.From);
                // For 滑动圆36, From is place 3 (350, 150) and To is place 6 (350, -100), so the
                // centre is (350, 25) and the radius 125, and the slide image is 125 by 125.
                Vector2 _centre = (_from + Place(_circle.To)) / 2;
                float _radius = (_from - _centre).magnitude;
                _arc.SliderImage = SceneKit.UIImage("Slide", _item, _centre, new Vector2(_radius, _radius), false);
                _arc.SlideObject = _arc.SliderImage.gameObject;
                _arc.PathPoints = new List<RectTransform>();
                for (int j = 0; j <= 6; j++)
                {
                    // Path point j lies at angle 30j degrees from straight up: j = 0 is the From
                    // place (top), j = 6 the To place (bottom), and j = 3 sits one radius out to
                    // the side Side picks, e.g. (475, 25) for side 1.
                    _arc.PathPoints.Add(PartySceneKit.Panel("Path" + j, _item, _centre + new Vector2(_circle.Side * Mathf.Sin(j * Mathf.PI / 6), Mathf.Cos(j * Mathf.PI / 6)) * _radius, Vector2.zero));
                }
                Ends(_item, _circle.Type, _circle.From, _circle.To, out _arc.DragStart, out _arc.DragEnd, out _arc.DragStartTransfrom, out _arc.DragEndTransfrom);
                _arc.StartShowEffect = SceneKit.Effect("StartShowEffect", _item);
                _arc.EndShowEffect = SceneKit.Effect("EndShowEffect", _item);
                _arc.DisappearEffect = SceneKit.Effect("DisappearEffect", _item);
                _ui.CircleDragItem.Add(_arc);
            }

            // The heart manager's panel starts hidden and has zero size.
            _ui.HeartManager = PartySceneKit.Panel("HeartManager", _root, Vector2.zero, Vector2.zero, false).gameObject.AddComponent<PartyUIHeartManager>();
            // The flying heart is made with no parent and its PartyUIHeartHeartObject is added to
            // the object Host.AsAsset returns.
            _ui.HeartManager.HeartPrefab = Host.AsAsset(SceneKit.UIImage("FlyHeart", null, Vector2.zero, new Vector2(40, 40)).gameObject).AddComponent<PartyUIHeartHeartObject>();
            _ui.HeartManager.HeartPrefab.TrailingEffect = SceneKit.Effect("Trail", _ui.HeartManager.HeartPrefab.transform);
            PartyDanceUIHeartProgress _hearts = PartySceneKit.Panel("HeartProgress", _ui.HeartManager.transform, new Vector2(600, 150), Vector2.zero).gameObject.AddComponent<PartyDanceUIHeartProgress>();
            _ui.HeartManager.HeartTarget = _hearts.transform;
            // The three hearts stand in a column 70 pixels apart (y 100, 30, -40), with the marker
            // and the number below them.
            _hearts.HeartProgressImage1 = SceneKit.UIImage("Heart1", _hearts.transform, new Vector2(0, 100), new Vector2(60, 60));
            _hearts.HeartProgressImage2 = SceneKit.UIImage("Heart2", _hearts.transform, new Vector2(0, 30), new Vector2(60, 60));
            _hearts.HeartProgressImage3 = SceneKit.UIImage("Heart3", _hearts.transform, new Vector2(0, -40), new Vector2(60, 60));
            _hearts.HeartProgressObject = SceneKit.UIImage("HeartMarker", _hearts.transform, new Vector2(-40, -70), new Vector2(20, 20)).rectTransform;
            _hearts.HeartNumber = PartySceneKit.Panel("HeartNumber", _hearts.transform, new Vector2(0, -110), new Vector2(60, 30)).gameObject.AddComponent<Text>();
            _ui.HeartProgress = _hearts;
            // The canvas root is passed for both of the first two arguments.
            _ui.CharacterSelectUI = PartySceneKit.CharacterList<PartyDanceUICharacterSelectUIItem>(_root, _root, clothes);
            return _ui;
        }

        /// <summary>
        /// Button place 1 to 6 on the screen.
        /// </summary>
        private static Vector2 Place(int place)
        {
            // x comes from the column ((place - 1) % 3 - 1) * 350 and y from the row: place 1
            // gives (-350, 150), place 5 gives (0, -100), place 6 gives (350, -100).
            return new Vector2(((place - 1) % 3 - 1) * 350, place <= 3 ? 150 : -100);
        }

        private static void Ends(Transform item, PartyDanceButtonEnum type, int from, int to, out PartyDanceUIButtonItem start, out PartyDanceUIButtonItem end, out RectTransform startRect, out RectTransform endRect)
        {
            // Both end buttons carry the drag's own type but are named DragStart and DragEnd
            // instead of the type's name.
            start = Button(type, item, Place(from), "DragStart");
            end = Button(type, item, Place(to), "DragEnd");
            // The casts hold because Button builds each button on a RectTransform from
            // PartySceneKit.Panel.
            startRect = (RectTransform)start.transform;
            endRect = (RectTransform)end.transform;
        }

        /// <summary>
        /// A note button: its face with the ring, judgement images and effects.
        /// </summary>
        private static PartyDanceUIButtonItem Button(PartyDanceButtonEnum type, Transform parent, Vector2 position, string name = null)
        {
            // Without a name the panel is named after the button type.
            RectTransform _item = PartySceneKit.Panel(name ?? type.ToString(), parent, position, new Vector2(100, 100));
            PartyDanceUIButtonItem _button = _item.gameObject.AddComponent<PartyDanceUIButtonItem>();
            _button.ButtonType = type;
            _button.ButtonImage = SceneKit.UIImage("ButtonObject", _item, Vector2.zero, new Vector2(100, 100), false);
            _button.ButtonObject = _button.ButtonImage.gameObject;
            // The 120-pixel ring is 20 larger than the 100-pixel face and is a child of it, so it
            // hides with the face.
            _button.ProgressImage = SceneKit.UIImage("Progress", _button.ButtonObject.transform, Vector2.zero, new Vector2(120, 120));
            _button.DragEndImage = SceneKit.UIImage("DragEndImage", _button.ButtonObject.transform, Vector2.zero, new Vector2(100, 100), false);
            // Perfect, Good and Miss share one spot 80 above the button and all start hidden.
            _button.PerfectImage = SceneKit.UIImage("Perfect", _item, new Vector2(0, 80), new Vector2(120, 60), false);
            _button.GoodImage = SceneKit.UIImage("Good", _item, new Vector2(0, 80), new Vector2(120, 60), false);
            _button.MissImage = SceneKit.UIImage("Miss", _item, new Vector2(0, 80), new Vector2(120, 60), false);
            _button.ShowButtonEffect = SceneKit.Effect("ShowButtonEffect", _item);
            _button.DisappearEffect = SceneKit.Effect("DisappearEffect", _item);
            return _button;
        }
    }
}

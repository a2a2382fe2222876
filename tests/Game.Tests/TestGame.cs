using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Party;
using Player;
using Shopping;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as a new process would, with its saved progress in a fresh folder.
    /// </summary>
    public static class TestGame
    {
        /// <summary>
        /// A first run: no saved progress.
        /// </summary>
        public static void NewInstall()
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "party-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            Restart();
        }

        /// <summary>
        /// Static values and strings as the process first gave them (a type initializer runs only
        /// once); other static references start empty.
        /// </summary>
        private static readonly Dictionary<FieldInfo, object> Initial = new Dictionary<FieldInfo, object>();

        /// <summary>
        /// A new run over the same saved progress: the engine and the game's static state start
        /// anew, as in a new process.
        /// </summary>
        public static void Restart()
        {
            foreach (Type _type in typeof(LoadingScene).Assembly.GetTypes().Where(x => !x.ContainsGenericParameters))
            {
                foreach (FieldInfo _field in _type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!_field.IsLiteral && !_field.IsInitOnly)
                    {
                        if (!Initial.ContainsKey(_field))
                        {
                            Initial[_field] = _field.FieldType.IsValueType || _field.FieldType == typeof(string) ? _field.GetValue(null) : null;
                        }
                        _field.SetValue(null, Initial[_field]);
                    }
                }
            }
            BabySystem.Language = "zh";
            BabySystem.IsHuaweiInternationalApp = false;
            Talmenix.HuaWeiSystem.HuaWeiAccount.Fail = false;
            Host.Output = line => { };
            GamePlayer.Boot();
        }

        /// <summary>
        /// Starts the game as the player does, taps play and runs until the town has opened.
        /// </summary>
        public static void StartGame()
        {
            GamePlayer.Start();
            GamePlayer.Tap("PlayButton");
            RunUntil(() => ActiveScene == ProjectSceneEnum.主场景.ToString(), 5);
        }

        /// <summary>
        /// Runs frames until the condition holds; fails past the time limit.
        /// </summary>
        public static void RunUntil(Func<bool> condition, float seconds)
        {
            float _end = Time.unscaledTime + seconds;
            while (!condition())
            {
                Assert.True(Time.unscaledTime < _end, "timed out");
                Host.Step();
            }
        }

        /// <summary>
        /// The error lines printed since the engine started: an exception inside the game.
        /// </summary>
        public static string[] Errors
        {
            get { return Host.Lines.Where(x => x.StartsWith("[error]")).ToArray(); }
        }

        /// <summary>
        /// What a supermarket visit hands on to the party, as DataProcess does: nothing bought.
        /// </summary>
        public static void BoughtNothing()
        {
            CommonData.BoughtDecoration = new List<DecorateType>();
            CommonData.BoughtSnack = new List<SnackType>();
            CommonData.BoughtFruit = new List<FruitType>();
            CommonData.BoughtItem = new List<ToyType>();
            CommonData.BoughtBeverage = new List<Beverage>();
        }

        /// <summary>
        /// In the supermarket: taps every snack, toy and decoration of the list on the shelves
        /// and, when fruit, drags every fruit to its bag.
        /// </summary>
        public static void PickEveryRow(bool fruit = true)
        {
            SubSceneManager _shop = SubSceneManager.Instance;
            foreach (Enum _item in _shop.m_snackTypeArray.Cast<Enum>().Concat(_shop.m_toyTypeArray.Cast<Enum>()).Concat(_shop.m_decorateTypeArray.Cast<Enum>()))
            {
                GamePlayer.Tap(_item.ToString());
            }
            for (int i = 0; fruit && i < _shop.m_fruitTypeArray.Length; i++)
            {
                GamePlayer.Drag(_shop.m_fruitTypeArray[i].ToString(), GamePlayer.ScreenPointOf(_shop.m_fruitTypeArray[i] + "袋"));
                Host.Run(1);
            }
        }

        /// <summary>
        /// A new install with both parties open and the beach drink guide done, on the journey from
        /// the welcome screen through the town to the party after a supermarket visit: taps the
        /// party, picks every row of its list and runs until the party has opened.
        /// </summary>
        public static void ShopAndOpenParty(PartyTypeEnum party)
        {
            NewInstall();
            PlayerStorageData.ShowUnlockParty(PartyTypeEnum.沙滩派对);
            PlayerStorageData.ShowUnlockParty(PartyTypeEnum.万圣节派对);
            PlayerStorageData.HasGuideBeachDrinkBefore = true;
            StartGame();
            GamePlayer.Tap(party.ToString());
            RunUntil(() => ActiveScene == ProjectSceneEnum.超市室内场景.ToString(), 30);
            Host.Run(1);
            PickEveryRow();
            RunUntil(() => ActiveScene == party.ToString(), 60);
        }

        /// <summary>
        /// Opens the scene directly and runs its first frame.
        /// </summary>
        public static void Open(ProjectSceneEnum scene)
        {
            SceneManager.LoadScene(scene.ToString());
            Host.Step();
        }

        /// <summary>
        /// Drags the list's first free card to the higher screen point with the player's drag,
        /// which lifts its character, and lets go; returns the card.
        /// </summary>
        public static PartyUICharacterSelectUIItem DropCard(Vector2 at)
        {
            PartyUICharacterSelectUIItem _card = UnityEngine.Object.FindObjectsOfType<PartyUICharacterSelectUIItem>().Where(x => !x.IsSelected).OrderBy(x => x.transform.position.x).First();
            GamePlayer.Drag(GamePlayer.ScreenPointOf(_card.gameObject), at);
            return _card;
        }

        /// <summary>
        /// Presses on the first point, moves the finger through the others in small steps and,
        /// unless hold, lets go.
        /// </summary>
        public static void Trace(bool hold, params Vector2[] points)
        {
            Host.Press(0, points[0]);
            Host.Step();
            for (int i = 1; i < points.Length; i++)
            {
                for (int j = 1; j <= 5; j++)
                {
                    Host.Move(0, Vector2.Lerp(points[i - 1], points[i], j / 5f));
                    Host.Step();
                }
            }
            if (!hold)
            {
                Host.Release(0);
                Host.Step();
            }
        }

        public static string ActiveScene
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        /// <summary>
        /// Whether the line was printed since the engine started, or since the mark.
        /// </summary>
        public static bool Printed(string line, int from = 0)
        {
            return Host.Lines.Skip(from).Contains(line);
        }

        public static bool Played(string clip, int from = 0)
        {
            return Printed("[sound] " + clip, from);
        }

        public static int Mark
        {
            get { return Host.Lines.Count; }
        }

        public static GameObject Find(string path)
        {
            return GameObject.Find(path);
        }
    }
}

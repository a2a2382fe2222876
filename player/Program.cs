/*
 * Options are read into game-wide settings before GamePlayer boots and starts the game. Each input
 * line then goes to GamePlayer.Execute. Unknown commands and ArgumentException messages go to
 * standard error, and the loop keeps reading.
 */
using System;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Starts the game and reads the player's commands from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // An unknown option falls to default and exits with 2 before anything boots. So does
            // --language or --data given last with no value: args { "--data" } fails its guard
            // because 0 + 1 < 1 is false.
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--language" when i + 1 < args.Length:
                        // The pre-increment consumes the value, so the loop never reads it as an
                        // option.
                        BabySystem.Language = args[++i];
                        break;
                    case "--huawei-international":
                        BabySystem.IsHuaweiInternationalApp = true;
                        break;
                    case "--data" when i + 1 < args.Length:
                        Application.persistentDataPath = args[++i];
                        break;
                    default:
                        Console.Error.WriteLine("usage: Player [--language zh|en|ja] [--huawei-international] [--data FOLDER]");
                        return 2;
                }
            }

            GamePlayer.Boot();
            GamePlayer.Start();

            string _line;
            // ReadLine gives null at end of input, which ends the loop and returns 0.
            while ((_line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!GamePlayer.Execute(_line))
                    {
                        Console.Error.WriteLine("unknown command: " + _line);
                    }
                }
                catch (ArgumentException e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
            return 0;
        }
    }
}

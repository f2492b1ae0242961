using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Lorsavio.Tests
{
    /// <summary>
    /// Runs one Game1 for all tests on a thread of its own, since MonoGame and Avalonia each keep
    /// to the thread that set them up. Keys are held by filling the list MonoGame reads the
    /// keyboard from.
    /// </summary>
    public static class GameDriver
    {
        public const int FIRST_ROW = 330;
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static Game1 game;
        private static List<Keys> heldKeys;
        private static bool started;
        /// <summary>
        /// Wall, then the colours of ".PERF" in that order, as CustomLevel reads them.
        /// </summary>
        private static readonly uint[] MAP_COLORS = { 0xff000000, 0xffffffff, 0xff0000ff, 0xffff0000, 0xffffa500, 0xff008000 };

        /// <summary>
        /// Starts the game's thread and the game on first use.
        /// </summary>
        private static void StartGame()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            Run(() =>
            {
                game = new Game1();
                // One Update a frame, however long a test waits between frames.
                game.IsFixedTimeStep = false;
                heldKeys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                game.RunOneFrame();
            });
        }

        /// <summary>
        /// Runs the action on the game's thread and waits for it.
        /// </summary>
        public static void Run(Action action)
        {
            if (!started)
            {
                started = true;
                StartGame();
            }
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Runs frames with the keys held; the condition, when given, ends them early once true.
        /// </summary>
        public static void Frames(int count, Func<bool> until, params Keys[] keys)
        {
            Run(() =>
            {
                heldKeys.Clear();
                heldKeys.AddRange(keys);
                for (int i = 0; i < count && (until == null || !until()); i++)
                {
                    game.RunOneFrame();
                }
                heldKeys.Clear();
            });
        }

        public static void Frames(int count, params Keys[] keys)
        {
            Frames(count, null, keys);
        }

        /// <summary>
        /// Holds the key for one frame and lets it go on the next.
        /// </summary>
        public static void Press(Keys key)
        {
            Frames(1, key);
            Frames(1);
        }

        /// <summary>
        /// A new run on the given screen, the arrow on the first row.
        /// </summary>
        public static void Start(GameState state)
        {
            Run(() =>
            {
                Game1.ResetGame();
                Game1.currentGameState = state;
                Game1.menuArrowRectangle.Y = FIRST_ROW;
            });
        }

        /// <summary>
        /// Makes a folder four levels below a new CustomLevels folder, works from it and returns
        /// the CustomLevels folder.
        /// </summary>
        public static string NewLevelFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "lorsavio-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(root, "a", "b", "c", "d"));
            Directory.SetCurrentDirectory(Path.Combine(root, "a", "b", "c", "d"));
            return Directory.CreateDirectory(Path.Combine(root, "CustomLevels")).FullName;
        }

        /// <summary>
        /// Saves a custom level drawn in rows from tile (1, 1): '.' floor, 'P' player, 'E' enemy,
        /// 'R' ranged enemy, 'F' fuel, anything else wall. The stairs sit apart in the last
        /// corner, then Dungeon Maker's Play builds the level.
        /// </summary>
        public static void PlayMap(params string[] rows)
        {
            string folder = NewLevelFolder();
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(25, 25))
            {
                for (int y = 0; y < 25; y++)
                {
                    for (int x = 0; x < 25; x++)
                    {
                        int kind = y >= 1 && y <= rows.Length && x >= 1 && x <= rows[y - 1].Length ? ".PERF".IndexOf(rows[y - 1][x - 1]) : -1;
                        image.SetPixel(x, y, System.Drawing.Color.FromArgb(unchecked((int)MAP_COLORS[kind + 1])));
                    }
                }
                image.SetPixel(23, 23, System.Drawing.Color.FromArgb(unchecked((int)0xffffff00)));
                image.Save(Path.Combine(folder, "test.png"));
            }
            Start(GameState.DungeonMakerMenu);
            Press(Keys.Enter);
        }

        /// <summary>
        /// Position of a tile of the world array.
        /// </summary>
        public static Vector2 Tile(int x, int y)
        {
            return new Vector2(x * Level.gridSpotSize, y * Level.gridSpotSize);
        }
    }
}

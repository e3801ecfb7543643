using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IronCore4Player.Tests
{
    /// <summary>
    /// Runs the real Game1 as Program.Main does and drives it frame by frame with a script: the
    /// script yields a number of frames to wait, or a condition to wait for, and reads the game
    /// between yields. The game exits when the script ends.
    /// </summary>
    public sealed class GameRun : DrawableGameComponent
    {
        const int FrameLimit = 60 * 180;

        readonly Stack<IEnumerator<object>> script = new Stack<IEnumerator<object>>();
        object waitingFor;
        bool capture;
        Color[] pixels;

        public int Frame { get; private set; }
        public bool ExitedByScript { get; private set; }
        public Game1 Game1 { get { return (Game1)Game; } }

        GameRun(Game1 game, Func<GameRun, IEnumerable<object>> script)
            : base(game)
        {
            DrawOrder = int.MaxValue;
            this.script.Push(script(this).GetEnumerator());
        }

        /// <summary>
        /// Starts from a clean state with saves in a folder of the test's own, attaches the pads
        /// and runs the game until the script ends or the game quits by itself.
        /// </summary>
        public static GameRun Play(int pads, Func<GameRun, IEnumerable<object>> script, string saveFolder = null)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saveFolder ?? NewFolder());
            GameData.GameOver = GameData.GamePaused = GameData.GameQuit = GameData.IndexSet = false;
            Global.SaveDevice = null;

            GameRun run;
            try
            {
                using (Game1 game = new Game1())
                {
                    for (int i = 0; i < pads; i++)
                        GamePadStandIn.Attach();
                    run = new GameRun(game, script);
                    game.Components.Add(run);
                    game.Run();
                }
            }
            finally
            {
                // Game.Dispose leaves the old GL context queued for deletion, where the next
                // Game's run loop would delete it after SDL has shut down, and it shuts the sound
                // down without marking it so, where the next Game would not start it again.
                ((IList)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                FieldInfo sound = typeof(SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static);
                sound.SetValue(null, Enum.ToObject(sound.FieldType, 0));
                SoundEffect.Initialize();
            }
            return run;
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ic4-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public override void Update(GameTime gameTime)
        {
            Frame++;
            if (Frame > FrameLimit)
                throw new TimeoutException("the script did not finish on screen " + ScreenManager.currScreen);

            if (waitingFor is int frames && frames > 0)
            {
                waitingFor = frames - 1;
                return;
            }
            if (waitingFor is Func<bool> condition && !condition())
                return;

            waitingFor = null;
            while (waitingFor == null && script.Count > 0)
            {
                // A step may yield a nested script, such as Tap, that runs to its end first.
                if (!script.Peek().MoveNext())
                    script.Pop();
                else if (script.Peek().Current is IEnumerable<object> nested)
                    script.Push(nested.GetEnumerator());
                else
                    waitingFor = script.Peek().Current is int n ? n - 1 : script.Peek().Current;
            }
            if (script.Count == 0)
            {
                ExitedByScript = true;
                Game.Exit();
            }
        }

        /// <summary>
        /// Yielded by a script: waits for the next frame to be drawn and keeps its pixels.
        /// </summary>
        public Func<bool> Capture()
        {
            capture = true;
            pixels = null;
            return () => pixels != null;
        }

        public override void Draw(GameTime gameTime)
        {
            if (capture)
            {
                capture = false;
                pixels = new Color[1280 * 720];
                GraphicsDevice.GetBackBufferData(pixels);
            }
        }

        /// <summary>
        /// The colour the player saw at a point of the captured frame.
        /// </summary>
        public Color PixelAt(int x, int y)
        {
            return pixels[y * 1280 + x];
        }

        /// <summary>
        /// Presses a button now and releases it two frames later.
        /// </summary>
        public static IEnumerable<object> Tap(int pad, Buttons button)
        {
            GamePadStandIn.Press(pad, button);
            yield return 2;
            GamePadStandIn.Release(pad, button);
            yield return 2;
        }

        public static T Field<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                if (field != null)
                    return (T)field.GetValue(owner is Type ? null : owner);
            }
            throw new MissingFieldException(name);
        }
    }
}

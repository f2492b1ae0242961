/*
 * Tests the menus in two ways. One test drives the shared in-process game by key presses and
 * checks the arrow's row and the screen. The other starts the built game as a separate process and
 * types into its window with xdotool, checking that Quit Game ends it with exit code 0.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Lorsavio.Tests
{
    public class MenuTests
    {
        [Fact]
        public void ArrowWrapsCountsAPressOnceAndOpensTheDungeonMakerMenuAndBack()
        {
            GameDriver.Start(GameState.MainMenu);

            GameDriver.Press(Keys.W);
            // W on the first row wraps to the last row, 120 pixels lower, with rows 60 pixels
            // apart.
            Assert.Equal(GameDriver.FIRST_ROW + 120, Game1.menuArrowRectangle.Y);
            GameDriver.Press(Keys.S);
            Assert.Equal(GameDriver.FIRST_ROW, Game1.menuArrowRectangle.Y);
            // Held for several frames, S still moves one row.
            GameDriver.Frames(5, Keys.S);
            Assert.Equal(GameDriver.FIRST_ROW + 60, Game1.menuArrowRectangle.Y);

            // A frame with no key held, so the release of S is seen before Enter.
            GameDriver.Frames(1);
            GameDriver.Press(Keys.Enter);
            Assert.Equal(GameState.DungeonMakerMenu, Game1.currentGameState);
            Assert.Equal(GameDriver.FIRST_ROW, Game1.menuArrowRectangle.Y);

            // W wraps from the first row to the last, and Enter there goes back to the main menu.
            GameDriver.Press(Keys.W);
            GameDriver.Press(Keys.Enter);
            Assert.Equal(GameState.MainMenu, Game1.currentGameState);
        }

        [Fact]
        public void QuitGameEndsTheStartedProgram()
        {
            using (Process game = Process.Start(new ProcessStartInfo("dotnet", "Lorsavio.dll") { WorkingDirectory = AppContext.BaseDirectory }))
            {
                try
                {
                    // The window shows once the game loop runs; S twice puts the arrow on Quit Game.
                    string keys = "keydown s sleep 0.2 keyup s sleep 0.2 keydown s sleep 0.2 keyup s sleep 0.2 keydown Return sleep 0.2 keyup Return";
                    // --sync waits for the visible window of that process, titled exactly
                    // Lorsavio, before focusing it and typing.
                    using (Process.Start("xdotool", "search --sync --onlyvisible --pid " + game.Id + " --name ^Lorsavio$ windowfocus sleep 0.5 " + keys))
                    {
                        Assert.True(game.WaitForExit(60000));
                    }
                    Assert.Equal(0, game.ExitCode);
                }
                finally
                {
                    // A game still running after a failed assertion is killed.
                    if (!game.HasExited)
                    {
                        game.Kill();
                    }
                }
            }
        }
    }
}

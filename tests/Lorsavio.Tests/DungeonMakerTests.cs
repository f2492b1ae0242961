/*
 * Drives the one shared game through GameDriver, pressing keys on the Dungeon Maker menu and
 * stepping frames, then reads Game1's and Level's static state to check what followed. The editor
 * tests reach the MapEditor's controls through its logical tree. Paint picks a kind in its single
 * ComboBox and clicks a tile in its UniformGrid. Save types the name, clicks the Save button and
 * returns the editor's message. Editor work runs on the game's thread through GameDriver.Run,
 * since Avalonia keeps to the thread that set it up.
 */
using System;
using System.IO;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Lorsavio.Tests
{
    public class DungeonMakerTests
    {
        private static void Click(Button button)
        {
            button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        /// <summary>
        /// Chooses the kind, by its place in the editor's list, and clicks the tile with it.
        /// </summary>
        private static void Paint(MapEditor editor, int kind, int x, int y)
        {
            editor.GetLogicalDescendants().OfType<ComboBox>().Single().SelectedIndex = kind;
            // The grid is filled row by row, so tile (x, y) is child y * tilesPerLine + x; tile
            // (3, 5) is child 5 * tilesPerLine + 3.
            Click((Button)editor.GetLogicalDescendants().OfType<UniformGrid>().Single().Children[y * Level.tilesPerLine + x]);
        }

        private static string Save(MapEditor editor, string name)
        {
            editor.GetLogicalDescendants().OfType<TextBox>().Single().Text = name;
            Click(editor.GetLogicalDescendants().OfType<Button>().First(button => (button.Content as string) == "Save"));
            // The message line is added to the editor's layout last, so it is read as the last
            // TextBlock.
            return editor.GetLogicalDescendants().OfType<TextBlock>().Last().Text;
        }

        [Fact]
        public void TheShippedLevelsPlayInFolderOrderAndTheLastStairsLeadToTheMainMenu()
        {
            // Four levels below the repository root, as from src/bin/Debug/net10.0.
            Directory.SetCurrentDirectory(Path.Combine(AppContext.BaseDirectory, ".."));
            GameDriver.Start(GameState.DungeonMakerMenu);
            GameDriver.Press(Keys.Enter);
            Assert.IsType<CustomLevel>(Level.CurrentLevel);
            // At least two levels, so the loop below walks at least one staircase before the last
            // one.
            Assert.True(CustomLevel.NumberOfCustomLevels >= 2);

            for (int floor = 1; floor < CustomLevel.NumberOfCustomLevels; floor++)
            {
                // A shot left standing on a level does not carry over to the next.
                Level.roomAttacks.Add(new Attack(Game1.attackTexture, Game1.player.Position, 4, 0, Attack.Direction.Down, Level.roomAttacksIndex++, false));
                // Sets the player 16 pixels inside the stairs tile in each direction, so the two
                // positions overlap.
                Game1.player.Position = Game1.stairs.Position + new Vector2(16, 16);
                // Two frames, so the floor change has also gone through CreateLevel, which puts
                // the state back to PlayLevel.
                GameDriver.Frames(2);
                Assert.Equal(floor, Game1.levelIndex);
                Assert.Equal(GameState.PlayLevel, Game1.currentGameState);
                Assert.Empty(Level.roomAttacks);
            }
            Game1.player.Position = Game1.stairs.Position + new Vector2(16, 16);
            GameDriver.Frames(1);
            Assert.Equal(GameState.MainMenu, Game1.currentGameState);
            Assert.Equal(0, Game1.levelIndex);
        }

        [Fact]
        public void ALevelPaintedInTheEditorIsSavedAndPlaysAsPainted()
        {
            // The working directory now sits four levels below a new CustomLevels folder, which
            // matches the editor's relative save path. As a result, the file lands in this folder.
            string folder = GameDriver.NewLevelFolder();
            GameDriver.Start(GameState.DungeonMakerMenu);
            string message = null;
            IDisposable handler = null;
            // ShowDialog holds the game thread in Avalonia's loop until the window closes. The
            // painting is therefore posted onto that loop when a MapEditor opens, and Close lets
            // the Enter press return.
            GameDriver.Run(() => handler = Window.WindowOpenedEvent.AddClassHandler(typeof(MapEditor), (sender, e) => Dispatcher.UIThread.Post(() =>
            {
                MapEditor editor = (MapEditor)sender;
                // A floor row along y = 5 from x 3 to 8, with kinds taken by their place in
                // KIND_NAMES: 1 floor, 2 player, 3 enemy, 5 fuel and 6 stairs.
                for (int x = 3; x <= 8; x++)
                {
                    Paint(editor, 1, x, 5);
                }
                Paint(editor, 2, 3, 5);
                Paint(editor, 3, 8, 5);
                Paint(editor, 5, 5, 5);
                Paint(editor, 6, 10, 10);
                message = Save(editor, "painted");
                editor.Close();
            })));
            try
            {
                GameDriver.Press(Keys.S);
                GameDriver.Press(Keys.Enter);
            }
            finally
            {
                // Unhooked, so later MapEditor windows are not painted and saved.
                handler.Dispose();
            }
            Assert.Equal("Saved painted.png", message);
            Assert.True(File.Exists(Path.Combine(folder, "painted.png")));

            // W takes the arrow back to the first row, and Enter there plays the levels in the
            // folder.
            GameDriver.Press(Keys.W);
            GameDriver.Press(Keys.Enter);
            Assert.Equal(GameState.PlayLevel, Game1.currentGameState);
            Assert.Equal(GameDriver.Tile(3, 5), Game1.player.Position);
            Assert.Equal(GameDriver.Tile(10, 10), Game1.stairs.Position);
            Assert.IsType<Fuel>(Assert.Single(Level.roomItems));
            Assert.Equal(GameDriver.Tile(5, 5), Level.roomItems[0].Position);
            Assert.Single(Level.roomEnemies);
            Assert.Equal(-32, Level.WorldArray[6, 5].Position.X);
            Assert.Equal(GameDriver.Tile(6, 6), Level.WorldArray[6, 6].Position);
        }

        [Fact]
        public void TheEditorRefusesAnEmptyNameAndAMapWithoutStairs()
        {
            string folder = GameDriver.NewLevelFolder();
            GameDriver.Run(() =>
            {
                MapEditor editor = new MapEditor();
                Paint(editor, 2, 3, 3);
                Paint(editor, 6, 4, 3);
                // A blank name is refused before the tiles are checked.
                Assert.Equal("Type a name for the level.", Save(editor, " "));
                // Painting the only stairs tile over with floor leaves the map without stairs.
                Paint(editor, 1, 4, 3);
                Assert.Equal("The level needs a player tile and a stairs tile.", Save(editor, "nostairs"));
            });
            // Neither refusal wrote a file.
            Assert.Empty(Directory.GetFiles(folder));
        }
    }
}

/*
 * xUnit tests that drive the game through GameDriver: entering states, building small maps from
 * strings, pressing keys and running frames, sometimes with a stop condition. They then assert on
 * the static fields of Game1 and Level. Because that state is global, each test first calls
 * GameDriver.Start or GameDriver.PlayMap before reading it. Maps written as '#' tiles are walls,
 * 'P' places the player, and the tests use 'E' and 'R' as enemies.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Lorsavio.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Scans every tile in Level.WorldArray and reports whether any Wall's bounding rectangle
        /// overlaps the given box, so a test can prove the player was never placed or pushed into a
        /// wall.
        /// </summary>
        private static bool TouchesAWall(Rectangle box)
        {
            return Level.WorldArray.Cast<GameObject>().Any(tile => tile is Wall && tile.BoundingRectangle.Intersects(box));
        }

        [Fact]
        public void PlayBuildsAForestFloorWithThePlayerInTheFirstRoomAndTheStairsInTheLast()
        {
            GameDriver.Start(GameState.MainMenu);
            GameDriver.Press(Keys.Enter);

            Assert.Equal(GameState.PlayLevel, Game1.currentGameState);
            Assert.Equal(typeof(Level), Level.CurrentLevel.GetType());
            Assert.True(Level.forestMode);
            // The player starts on the first empty tile of the floor, and the stairs sit on the
            // last empty room tile.
            Assert.Equal(Level.emptyGameTilePositions[0], Game1.player.Position);
            Assert.Equal(Level.emptyRoomTilePositions.Last(), Game1.stairs.Position);
            Assert.False(TouchesAWall(Game1.player.BoundingRectangle));
            // Walls beside a carved cell take the edge sheet; walls inside the rock keep one frame.
            Wall[] walls = Level.WorldArray.OfType<Wall>().Where(wall => wall.Position.X != -32).ToArray();
            Assert.Contains(walls, wall => wall.Texture == Game1.activeWall2Texture && wall.NumberOfSpritesInSheet == 42);
            Assert.Contains(walls, wall => wall.Texture == Game1.wall2Texture && wall.NumberOfSpritesInSheet == 1);
        }

        [Fact]
        public void WalkingMovesThePlayerUntilAWallStopsHim()
        {
            GameDriver.PlayMap(
                "#####",
                "#P..#");
            Vector2 start = Game1.player.Position;

            GameDriver.Frames(3, Keys.D);
            // Three frames holding D move the player 12 pixels, so walking covers 4 pixels a
            // frame.
            Assert.Equal(start + new Vector2(12, 0), Game1.player.Position);
            GameDriver.Frames(40, Keys.D);
            // Forty more frames at 4 pixels could carry the player 160 pixels, but he stops 24
            // pixels left of the closing wall, the fifth tile of row two. Tile counts columns and
            // rows from one.
            Assert.Equal(GameDriver.Tile(5, 2).X - 24, Game1.player.Position.X);
            Assert.False(TouchesAWall(Game1.player.BoundingRectangle));
        }

        [Fact]
        public void ASpaceShotKillsAnEnemyWithItsDeathEffectAndTheNextDiesOnAWall()
        {
            GameDriver.PlayMap(
                "###########",
                "#P.......E#");
            // Turn right, then fire on release.
            GameDriver.Frames(1, Keys.D);
            GameDriver.Press(Keys.Space);
            // Pressing Space fires on release, so exactly one shot exists after the press.
            Assert.Single(Level.roomAttacks);

            // Runs up to 120 frames, stopping once the enemy is gone.
            GameDriver.Frames(120, () => Level.roomEnemies.Count == 0);
            Assert.Empty(Level.roomEnemies);
            // The kill leaves one death effect behind and uses up the shot.
            Assert.Single(Level.roomEffects);
            Assert.Empty(Level.roomAttacks);
            // The effect plays at ten frames a second, not one frame an update.
            GameDriver.Frames(6);
            Assert.Single(Level.roomEffects);

            // With no enemy left, this second shot flies on until a wall removes it.
            GameDriver.Press(Keys.Space);
            GameDriver.Frames(120, () => Level.roomAttacks.Count == 0);
            Assert.Empty(Level.roomAttacks);
        }

        [Fact]
        public void AShotOnTwoWallsTakesOnlyItselfOut()
        {
            GameDriver.PlayMap("P....");
            // Placed past the map's last column and shifted 24 pixels, this shot overlaps two wall
            // tiles at once.
            Attack onTwoWalls = new Attack(Game1.attackTexture, GameDriver.Tile(6, 1) + new Vector2(24, 0), 4, 8, Attack.Direction.Down, 0, false);
            Attack inTheOpen = new Attack(Game1.attackTexture, GameDriver.Tile(3, 1), 4, 8, Attack.Direction.Right, 1, false);
            Level.roomAttacks.Add(onTwoWalls);
            Level.roomAttacks.Add(inTheOpen);

            GameDriver.Frames(1);
            Assert.Same(inTheOpen, Assert.Single(Level.roomAttacks));
            // The surviving shot was created with index 1 and now reports 0, so removing a shot
            // renumbers the ones after it.
            Assert.Equal(0, inTheOpen.Index);
        }

        [Fact]
        public void AnEnemyHurtsThePlayerOnContactAndTheRedTintWearsOff()
        {
            GameDriver.PlayMap(
                "##################",
                "#..............PE#");
            // Walks right into the enemy for up to 20 frames, stopping on the first hit, which
            // takes health from 3 to 2.
            GameDriver.Frames(20, () => Game1.player.Health < 3, Keys.D);
            Assert.Equal(2, Game1.player.Health);
            Assert.Equal(Color.Red, Game1.player.TintColor);

            // Walking away, the hit lasts its 61 frames and ends.
            GameDriver.Frames(30, Keys.A);
            // Thirty frames in, the hit is still running.
            Assert.Equal(RoomCharacter.CharacterState.Hit, Game1.player.CurrentCharacterState);
            GameDriver.Frames(40, Keys.A);
            Assert.Equal(RoomCharacter.CharacterState.Moving, Game1.player.CurrentCharacterState);
            Assert.Equal(Color.White, Game1.player.TintColor);
            // Walking away avoided any second hit, so health stays at 2.
            Assert.Equal(2, Game1.player.Health);
        }

        [Fact]
        public void ARangedEnemyWandersAndShoots()
        {
            GameDriver.PlayMap(
                "P#####",
                "##...#",
                "##.R.#",
                "##...#");
            Vector2 start = Level.roomEnemies[0].Position;

            // Runs up to 600 frames, stopping once any enemy shot exists.
            GameDriver.Frames(600, () => Level.roomAttacks.Any(attack => attack.EnemyAttack));
            Assert.Contains(Level.roomAttacks, attack => attack.EnemyAttack);
            // Runs up to another 600 frames, stopping once the ranged enemy has left its starting
            // tile.
            GameDriver.Frames(600, () => Level.roomEnemies[0].Position != start);
            Assert.NotEqual(start, Level.roomEnemies[0].Position);
        }

        [Fact]
        public void ItemsUnderThePlayerAreAllCollectedInOneFrame()
        {
            GameDriver.PlayMap("P");
            Vector2 position = Game1.player.Position;
            Level.roomItems.Add(new Fuel(Game1.fuelTexture, position, 1, 0));
            Level.roomItems.Add(new HealthContainer(Game1.heartContainerTexture, position, 6, 1));
            Level.roomItems.Add(new Fuel(Game1.fuelTexture, position, 1, 2));

            // All three items share the player's position, yet one frame collects every one. The
            // two Fuel items give a count of 2, and the container lifts health from the starting 3
            // to 4.
            GameDriver.Frames(1);
            Assert.Empty(Level.roomItems);
            Assert.Equal(2, Game1.player.FuelCount);
            Assert.Equal(4, Game1.player.Health);
        }

        [Fact]
        public void TheStairsBuildTheNextFloorsAndLaterOnesAreTintedCastleFloors()
        {
            GameDriver.Start(GameState.MainMenu);
            GameDriver.Press(Keys.Enter);
            // Reaches Level's private instance field "rng" by reflection so the test can reseed a
            // floor's generator.
            FieldInfo rng = typeof(Level).GetField("rng", BindingFlags.NonPublic | BindingFlags.Instance);
            Vector2[] firstSeededFloor = null;

            // Climbs one floor per pass until Game1.CASTLE_LEVEL_INDEX, checking that every floor
            // before it is still a forest floor.
            for (int floor = 1; floor <= Game1.CASTLE_LEVEL_INDEX; floor++)
            {
                Assert.True(Level.forestMode);
                Level oldFloor = Level.CurrentLevel;
                // A frame on the floor first, as a player always has before reaching the stairs.
                GameDriver.Frames(1);
                // Puts the player 16 pixels into the stairs tile on both axes, so the next frame
                // touches them.
                Game1.player.Position = Game1.stairs.Position + new Vector2(16, 16);
                GameDriver.Frames(1);
                // Floors 1 and 2 are built from one seed, so they match only if neither tunnels
                // from a room of the floor before.
                if (floor <= 2)
                {
                    rng.SetValue(Level.CurrentLevel, new Random(5));
                }
                // This frame builds the new floor using the generator set just above.
                GameDriver.Frames(1);
                if (floor == 1)
                {
                    firstSeededFloor = Level.emptyGameTilePositions.ToArray();
                }
                else if (floor == 2)
                {
                    Assert.Equal(firstSeededFloor, Level.emptyGameTilePositions);
                }
                Assert.Equal(floor, Game1.levelIndex);
                Assert.Equal(GameState.PlayLevel, Game1.currentGameState);
                // The same Level object is kept and rebuilt rather than replaced.
                Assert.Same(oldFloor, Level.CurrentLevel);
                Assert.Equal(Level.emptyGameTilePositions[0], Game1.player.Position);
            }
            // Past the castle index, floors use the castle wall textures and every wall carries a
            // tint other than white.
            Assert.False(Level.forestMode);
            Wall[] walls = Level.WorldArray.OfType<Wall>().ToArray();
            Assert.All(walls, wall => Assert.True(wall.Texture == Game1.wallTexture || wall.Texture == Game1.activeWallTexture));
            Assert.All(walls, wall => Assert.NotEqual(Color.White, wall.TintColor));
        }

        [Fact]
        public void DeathShowsGameOverWherePlayAgainAndExitToMenuStartANewRun()
        {
            GameDriver.PlayMap(
                "####",
                "#PE#");
            Player firstPlayer = Game1.player;
            firstPlayer.Health = 1;
            // With health at 1, one hit from the adjacent enemy ends the run.
            GameDriver.Frames(20, () => Game1.currentGameState == GameState.GameOver, Keys.D);
            Assert.Equal(GameState.GameOver, Game1.currentGameState);
            // The game-over menu opens with its arrow on the first row.
            Assert.Equal(GameDriver.FIRST_ROW, Game1.menuArrowRectangle.Y);

            // Enter on the first row starts a new run with a fresh player: floor 0, health 3 and
            // no fuel.
            GameDriver.Press(Keys.Enter);
            Assert.Equal(GameState.PlayLevel, Game1.currentGameState);
            Assert.Equal(0, Game1.levelIndex);
            Assert.NotSame(firstPlayer, Game1.player);
            Assert.Equal(3, Game1.player.Health);
            Assert.Equal(0, Game1.player.FuelCount);

            Game1.player.Health = 1;
            GameDriver.Frames(20, () => Game1.currentGameState == GameState.GameOver, Keys.D);
            // S moves the arrow to the second row, where Enter returns to the main menu.
            GameDriver.Press(Keys.S);
            GameDriver.Press(Keys.Enter);
            Assert.Equal(GameState.MainMenu, Game1.currentGameState);
        }
    }
}

using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Lorsavio
{
    /// <summary>
    /// Runs the game: loads the content, holds the state that every class reads, and drives the
    /// screens by currentGameState.
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// Floors from this levelIndex on are castle floors (castle walls and ranged enemies); the
        /// floors before it are forest floors.
        /// </summary>
        public const int CASTLE_LEVEL_INDEX = 4;

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private Menu menu;
        /// <summary>
        /// The level of the current run, kept across its floors; null until the run builds its
        /// first floor.
        /// </summary>
        private static Level level;

        #region content
        public static Texture2D wallTexture, activeWallTexture, wall2Texture, activeWall2Texture;
        public static Texture2D playerUpTexture, playerDownTexture, playerLeftTexture, playerRightTexture;
        public static Texture2D enemyUpTexture, enemyDownTexture, enemyLeftTexture, enemyRightTexture;
        public static Texture2D penguinUpTexture, penguinDownTexture, penguinLeftTexture, penguinRightTexture;
        public static Texture2D attackTexture, fuelTexture, heartContainerTexture, stairsTexture, enemyDeathEffectTexture, menuArrow;
        public static SoundEffect playerStepSound, attackSound, itemCollectSound, enemyDamagedSound, stairsSound, deathSound, dungeonTheme;
        public static SpriteFont logoFont, titleFont, playFont, dungeonMakerFont, quitFont;
        #endregion

        #region game state
        public static Player player;
        public static Stairs stairs;
        public static int levelIndex;
        public static bool isInLevelMakerMode;
        public static GameState currentGameState = GameState.MainMenu;
        public static KeyboardState keyState, prevKbState;
        public static Rectangle menuArrowRectangle;
        #endregion

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = Level.WORLD_SIZE.Width;
            graphics.PreferredBackBufferHeight = Level.WORLD_SIZE.Height;
            Content.RootDirectory = "Content";
            Window.Title = "Lorsavio";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            wallTexture = LoadTexture("wall");
            activeWallTexture = LoadTexture("activeWall");
            wall2Texture = LoadTexture("wall2");
            activeWall2Texture = LoadTexture("activeWall2");
            // One sheet serves every direction of a character.
            playerUpTexture = playerDownTexture = playerLeftTexture = playerRightTexture = LoadTexture("player");
            enemyUpTexture = enemyDownTexture = enemyLeftTexture = enemyRightTexture = LoadTexture("enemy");
            penguinUpTexture = penguinDownTexture = penguinLeftTexture = penguinRightTexture = LoadTexture("penguin");
            attackTexture = LoadTexture("attack");
            fuelTexture = LoadTexture("fuel");
            heartContainerTexture = LoadTexture("heartContainer");
            stairsTexture = LoadTexture("stairs");
            enemyDeathEffectTexture = LoadTexture("enemyDeathEffect");
            menuArrow = LoadTexture("menuArrow");

            playerStepSound = LoadSound("playerStep");
            attackSound = LoadSound("attack");
            itemCollectSound = LoadSound("itemCollect");
            enemyDamagedSound = LoadSound("enemyDamaged");
            stairsSound = LoadSound("stairs");
            deathSound = LoadSound("death");
            dungeonTheme = LoadSound("dungeonTheme");

            logoFont = Content.Load<SpriteFont>("Logo");
            titleFont = Content.Load<SpriteFont>("Title");
            playFont = dungeonMakerFont = quitFont = Content.Load<SpriteFont>("Menu");

            menu = new Menu();
            ResetGame();
            // The arrow starts on the first row, left of the option labels.
            menuArrowRectangle = new Rectangle((int)Menu.MENU_STARTING_POINT.X + 110, (int)Menu.MENU_STARTING_POINT.Y + 200, 32, 32);
            SoundManager.PlaySound(dungeonTheme, new GameTime());
        }

        /// <summary>
        /// Loads a texture from the PNG file of that name in the output's Content folder.
        /// </summary>
        private Texture2D LoadTexture(string name)
        {
            return Texture2D.FromFile(GraphicsDevice, Path.Combine(AppContext.BaseDirectory, Content.RootDirectory, name + ".png"));
        }

        /// <summary>
        /// Loads a sound from the WAV file of that name in the output's Content folder.
        /// </summary>
        private SoundEffect LoadSound(string name)
        {
            return SoundEffect.FromFile(Path.Combine(AppContext.BaseDirectory, Content.RootDirectory, name + ".wav"));
        }

        /// <summary>
        /// Starts a new run: the first floor, a new player, no kept level and forest mode.
        /// </summary>
        public static void ResetGame()
        {
            levelIndex = 0;
            level = null;
            Level.forestMode = true;
            player = new Player(playerDownTexture, Vector2.Zero, 3, 4);
            player.UpControl = Keys.W;
            player.DownControl = Keys.S;
            player.LeftControl = Keys.A;
            player.RightControl = Keys.D;
            player.AttackControl = Keys.Space;
        }

        protected override void Update(GameTime gameTime)
        {
            // Read on every screen, so that a key held in play does not count as a new press on
            // the next menu.
            keyState = Keyboard.GetState();

            switch (currentGameState)
            {
                case GameState.MainMenu:
                    menu.UpdateMainMenu();
                    break;
                case GameState.DungeonMakerMenu:
                    menu.UpdateDungeonMakerMenu();
                    break;
                case GameState.CreateLevel:
                    CreateLevel(gameTime);
                    break;
                case GameState.PlayLevel:
                    PlayLevel(gameTime);
                    break;
                case GameState.GameOver:
                    menu.UpdateGameOverMenu();
                    break;
            }

            // Menu leaves this to the caller, so that a press counts once.
            prevKbState = keyState;
            base.Update(gameTime);
        }

        /// <summary>
        /// Builds the floor for levelIndex and plays it. A run keeps one level across its floors,
        /// so the castle tint can carry on; a custom run reads the folder again.
        /// </summary>
        private void CreateLevel(GameTime gameTime)
        {
            if (level == null)
            {
                level = isInLevelMakerMode ? new CustomLevel() : new Level();
            }
            Level.forestMode = levelIndex < CASTLE_LEVEL_INDEX;
            level.CreateLevel();
            if (levelIndex > 0)
            {
                SoundManager.PlaySound(stairsSound, gameTime);
            }
            currentGameState = GameState.PlayLevel;
        }

        /// <summary>
        /// Runs one frame of the floor. Entities leave their lists by Index while the lists are
        /// walked, so each list is walked from its end: a removal shifts only entries already
        /// walked.
        /// </summary>
        private void PlayLevel(GameTime gameTime)
        {
            player.PlayerMove(Level.WorldArray, gameTime);
            player.CheckStateChange();
            Level.CurrentLevel.UpdateEnemies(gameTime);
            for (int i = Level.roomEnemies.Count - 1; i >= 0; i--)
            {
                Enemy1 enemy = (Enemy1)Level.roomEnemies[i];
                enemy.EnemyDie(Level.roomAttacks, gameTime);
                enemy.CheckStateChange();
            }
            for (int i = Level.roomAttacks.Count - 1; i >= 0; i--)
            {
                Attack attack = Level.roomAttacks[i];
                attack.UpdateAttack(gameTime);
                attack.RoomCollide(Level.WorldArray, typeof(Wall));
            }
            for (int i = Level.roomEffects.Count - 1; i >= 0; i--)
            {
                Level.roomEffects[i].UpdateAnimation(gameTime);
            }
            for (int i = Level.roomItems.Count - 1; i >= 0; i--)
            {
                Level.roomItems[i].IsCollected(player.Position, stairs.Position);
            }
            stairs.NextLevel(player.Position);

            if (player.CurrentCharacterState == RoomCharacter.CharacterState.Dead)
            {
                currentGameState = GameState.GameOver;
                menuArrowRectangle.Y = (int)Menu.MENU_STARTING_POINT.Y + 200;
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DimGray);
            spriteBatch.Begin();
            switch (currentGameState)
            {
                case GameState.MainMenu:
                    menu.DrawMainMenu(spriteBatch);
                    break;
                case GameState.DungeonMakerMenu:
                    menu.DrawDungeonMakerMenu(spriteBatch);
                    break;
                case GameState.PlayLevel:
                    Level.CurrentLevel.Draw(spriteBatch);
                    stairs.Draw(spriteBatch);
                    player.Draw(spriteBatch);
                    break;
                case GameState.GameOver:
                    menu.DrawGameOver(spriteBatch);
                    break;
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}

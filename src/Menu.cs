using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Lorsavio
{
    /// <summary>
    /// Drives the main, dungeon maker and game over menus through one shared arrow rectangle in
    /// Game1; the arrow's Y alone decides which option is highlighted.
    /// </summary>
    public class Menu
    {
        /// <summary>
        /// Every option row and drawn label is an offset from this point, so rows sit at Y 330, 390
        /// and 450 while it stays at (170, 130).
        /// </summary>
        public static Vector2 MENU_STARTING_POINT = new Vector2(170, 130);

        /// <summary>
        /// Gamepad state from the previous frame, kept per Menu instance so a push or press counts
        /// once rather than every frame it is held.
        /// </summary>
        private GamePadState gpState, prevGP;

        //------------------------------------------------------
        //Method - Process Menu Input
        public void ProcessMenuInput()
        {
            //Gamepad state detection
            gpState = GamePad.GetState(PlayerIndex.One);

            //Keyboard state detection
            Game1.keyState = Keyboard.GetState();

            //Checks if players wants to move up a menu option
            if ((Game1.keyState.IsKeyDown(Keys.W)
            && Game1.prevKbState.IsKeyUp(Keys.W))
            || (gpState.ThumbSticks.Left.Y > 0 && prevGP.ThumbSticks.Left.Y <= 0))
            {
                // 60 is the row spacing, so the arrow stays on an exact row Y; the option checks
                // use equality and would match nothing if this step changed alone.
                Game1.menuArrowRectangle.Y -= 60;
            }

            //Checks if players wants to move down a menu option
            if ((Game1.keyState.IsKeyDown(Keys.S)
            && Game1.prevKbState.IsKeyUp(Keys.S))
            || (gpState.ThumbSticks.Left.Y < 0 && prevGP.ThumbSticks.Left.Y >= 0))
            {
                Game1.menuArrowRectangle.Y += 60;
            }
        }

        /// <summary>
        /// Updates the main menu
        /// </summary>
        public void UpdateMainMenu()
        {
            // Must run before the option checks so Game1.keyState holds this frame's keys;
            // Game1.prevKbState is never updated here, so the caller has to update it for Enter to
            // count once.
            ProcessMenuInput();

            //Determines which option you select when you are in the Main Menu
            if (Game1.menuArrowRectangle.Y == (int)MENU_STARTING_POINT.Y + 200)
            {
                // Selection checks run before WrapMenuArrow, so on a frame where the arrow has
                // just stepped past either end no row matches and Enter is ignored until the next
                // frame.
                if ((Game1.keyState.IsKeyDown(Keys.Enter)
                    && Game1.prevKbState.IsKeyUp(Keys.Enter)) || gpState.Buttons.A == ButtonState.Pressed && !(prevGP.Buttons.A == ButtonState.Pressed))
                {
                    // Cleared before entering CreateLevel so Play from the main menu is not
                    // treated as level maker mode left over from the dungeon maker menu.
                    Game1.isInLevelMakerMode = false;
                    Game1.currentGameState = GameState.CreateLevel;
                    // Puts the arrow back on the first row so the next screen opens with its top
                    // option highlighted.
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 200;
                }
            }
            else if (Game1.menuArrowRectangle.Y == (int)MENU_STARTING_POINT.Y + 260)
            {
                if ((Game1.keyState.IsKeyDown(Keys.Enter)
                    && Game1.prevKbState.IsKeyUp(Keys.Enter)) || gpState.Buttons.A == ButtonState.Pressed && !(prevGP.Buttons.A == ButtonState.Pressed))
                {
                    Game1.currentGameState = GameState.DungeonMakerMenu;
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 200;
                }
            }
            else if (Game1.menuArrowRectangle.Y == (int)MENU_STARTING_POINT.Y + 320)
            {
                if ((Game1.keyState.IsKeyDown(Keys.Enter)
                    && Game1.prevKbState.IsKeyUp(Keys.Enter)) || gpState.Buttons.A == ButtonState.Pressed && !(prevGP.Buttons.A == ButtonState.Pressed))
                {
                    // Ends the process at once with exit code 0, as a normal quit.
                    Environment.Exit(0);
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 320;
                }
            }

            //Remember the GamePad State
            prevGP = gpState;

            //Ensures the menu arrow loops through options
            WrapMenuArrow();
        }

        /// <summary>
        /// Updates the Dungeon Maker Main Menu
        /// </summary>
        public void UpdateDungeonMakerMenu()
        {
            ProcessMenuInput();

            // Same three row positions as the main menu, so the arrow needs no reset when
            // switching between the two.
            if (Game1.menuArrowRectangle.Y == (int)MENU_STARTING_POINT.Y + 200)
            {
                if ((Game1.keyState.IsKeyDown(Keys.Enter)
                    && Game1.prevKbState.IsKeyUp(Keys.Enter)) || gpState.Buttons.A == ButtonState.Pressed && !(prevGP.Buttons.A == ButtonState.Pressed))
                {
                    // Set before the state change so CreateLevel sees it is in level maker mode.
                    Game1.isInLevelMakerMode = true;
                    Game1.currentGameState = GameState.CreateLevel;
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 200;
                }
            }
            else if (Game1.menuArrowRectangle.Y == (int)MENU_STARTING_POINT.Y + 260)
            {
                if ((Game1.keyState.IsKeyDown(Keys.Enter)
                    && Game1.prevKbState.IsKeyUp(Keys.Enter)) || gpState.Buttons.A == ButtonState.Pressed && !(prevGP.Buttons.A == ButtonState.Pressed))
                {
                    // ShowDialog is modal and blocks the game loop until the editor window closes.
                    MapEditor mapEditor = new MapEditor();
                    mapEditor.ShowDialog();
                }
            }
            else if (Game1.menuArrowRectangle.Y == (int)MENU_STARTING_POINT.Y + 320)
            {
                if ((Game1.keyState.IsKeyDown(Keys.Enter)
                    && Game1.prevKbState.IsKeyUp(Keys.Enter)) || gpState.Buttons.A == ButtonState.Pressed && !(prevGP.Buttons.A == ButtonState.Pressed))
                {
                    // The arrow is reset to the first row so the main menu opens on Play.
                    Game1.currentGameState = GameState.MainMenu;
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 200;
                }
            }

            //Remember the GamePad State
            prevGP = gpState;

            //Ensures the menu arrow loops through options
            WrapMenuArrow();
        }

        /// <summary>
        /// Updates the game over menu
        /// </summary>
        public void UpdateGameOverMenu()
        {
            ProcessMenuInput();

            //Determines which option you select when you are in the Game Over Menu
            if (Game1.menuArrowRectangle.Y == MENU_STARTING_POINT.Y + 200)
            {
                if ((Game1.keyState.IsKeyDown(Keys.Enter)
                    && Game1.prevKbState.IsKeyUp(Keys.Enter)) || gpState.Buttons.A == ButtonState.Pressed && !(prevGP.Buttons.A == ButtonState.Pressed))
                {
                    // Reset runs before the state change so the new state starts from fresh game
                    // data.
                    Game1.ResetGame();
                    Game1.currentGameState = GameState.CreateLevel;
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 200;
                }
            }
            else if (Game1.menuArrowRectangle.Y == MENU_STARTING_POINT.Y + 260)
            {
                if ((Game1.keyState.IsKeyDown(Keys.Enter)
                    && Game1.prevKbState.IsKeyUp(Keys.Enter)) || gpState.Buttons.A == ButtonState.Pressed && !(prevGP.Buttons.A == ButtonState.Pressed))
                {
                    Game1.ResetGame();
                    Game1.currentGameState = GameState.MainMenu;
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 200;
                }
            }

            //Remember the GamePad State
            prevGP = gpState;

            //Ensures the menu arrow loops through options
            WrapMenuArrow();
        }

        /// <summary>
        /// Draws the menu items/arrow
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void DrawMainMenu(SpriteBatch spriteBatch)
        {
            //Draws the menu arrow along with its shadow
            spriteBatch.Draw(Game1.menuArrow, new Rectangle(Game1.menuArrowRectangle.X + 2, Game1.menuArrowRectangle.Y + 2, Game1.menuArrowRectangle.Width, Game1.menuArrowRectangle.Height), Color.Black);
            // The shadow is drawn first at +2,+2 in black so this white arrow covers it, leaving
            // only the offset edge visible.
            spriteBatch.Draw(Game1.menuArrow, Game1.menuArrowRectangle, Color.White);

            //Draws the title shadow
            spriteBatch.DrawString(Game1.logoFont, ("Lorsavio:"), new Vector2((MENU_STARTING_POINT.X + 5), (MENU_STARTING_POINT.Y + 5)), Color.Black);

            //Draws the title text
            spriteBatch.DrawString(Game1.logoFont, ("Lorsavio:"), new Vector2(MENU_STARTING_POINT.X, MENU_STARTING_POINT.Y), Color.White);

            //Draws the subtitle shadow
            spriteBatch.DrawString(Game1.titleFont, ("Escape that Dungeon"), new Vector2((MENU_STARTING_POINT.X + 33), (MENU_STARTING_POINT.Y + 58)), Color.Black);

            //Draws the subtitle text
            spriteBatch.DrawString(Game1.titleFont, ("Escape that Dungeon"), new Vector2(MENU_STARTING_POINT.X + 30, MENU_STARTING_POINT.Y + 55), Color.White);

            //Draws the three final menu options onto the screen along with their shadows
            spriteBatch.DrawString(Game1.playFont, ("Play"), new Vector2(MENU_STARTING_POINT.X + 153, MENU_STARTING_POINT.Y + 203), Color.Black);
            // Each label's Y offset equals its arrow row (200, 260, 320); moving a label without
            // changing the matching checks puts the arrow beside the wrong text.
            spriteBatch.DrawString(Game1.playFont, ("Play"), new Vector2(MENU_STARTING_POINT.X + 150, MENU_STARTING_POINT.Y + 200), Color.White);
            spriteBatch.DrawString(Game1.dungeonMakerFont, ("Dungeon Maker"), new Vector2(MENU_STARTING_POINT.X + 153, MENU_STARTING_POINT.Y + 263), Color.Black);
            spriteBatch.DrawString(Game1.dungeonMakerFont, ("Dungeon Maker"), new Vector2(MENU_STARTING_POINT.X + 150, MENU_STARTING_POINT.Y + 260), Color.White);
            spriteBatch.DrawString(Game1.quitFont, ("Quit Game"), new Vector2(MENU_STARTING_POINT.X + 153, MENU_STARTING_POINT.Y + 323), Color.Black);
            spriteBatch.DrawString(Game1.quitFont, ("Quit Game"), new Vector2(MENU_STARTING_POINT.X + 150, MENU_STARTING_POINT.Y + 320), Color.White);
        }

        /// <summary>
        /// Draws the Game Over screen
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void DrawGameOver(SpriteBatch spriteBatch)
        {
            //Draws the menu arrow along with its shadow
            spriteBatch.Draw(Game1.menuArrow, new Rectangle(Game1.menuArrowRectangle.X + 2, Game1.menuArrowRectangle.Y + 2, Game1.menuArrowRectangle.Width, Game1.menuArrowRectangle.Height), Color.Black);
            spriteBatch.Draw(Game1.menuArrow, Game1.menuArrowRectangle, Color.White);

            //Draws the title shadow
            spriteBatch.DrawString(Game1.logoFont, ("Game Over"), new Vector2((MENU_STARTING_POINT.X + 43), (MENU_STARTING_POINT.Y + 103)), Color.Black);

            //Draws the title text
            spriteBatch.DrawString(Game1.logoFont, ("Game Over"), new Vector2(MENU_STARTING_POINT.X + 40, MENU_STARTING_POINT.Y + 100), Color.White);

            //Draws the two final menu options onto the screen along with their shadows
            spriteBatch.DrawString(Game1.playFont, ("Play Again"), new Vector2(MENU_STARTING_POINT.X + 153, MENU_STARTING_POINT.Y + 203), Color.Black);
            spriteBatch.DrawString(Game1.playFont, ("Play Again"), new Vector2(MENU_STARTING_POINT.X + 150, MENU_STARTING_POINT.Y + 200), Color.White);
            spriteBatch.DrawString(Game1.quitFont, ("Exit to Menu"), new Vector2(MENU_STARTING_POINT.X + 153, MENU_STARTING_POINT.Y + 263), Color.Black);
            spriteBatch.DrawString(Game1.quitFont, ("Exit to Menu"), new Vector2(MENU_STARTING_POINT.X + 150, MENU_STARTING_POINT.Y + 260), Color.White);
        }

        /// <summary>
        /// Draws the Dungeon Maker Menu
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void DrawDungeonMakerMenu(SpriteBatch spriteBatch)
        {
            //Draws the menu arrow along with its shadow
            spriteBatch.Draw(Game1.menuArrow, new Rectangle(Game1.menuArrowRectangle.X + 2, Game1.menuArrowRectangle.Y + 2, Game1.menuArrowRectangle.Width, Game1.menuArrowRectangle.Height), Color.Black);
            spriteBatch.Draw(Game1.menuArrow, Game1.menuArrowRectangle, Color.White);

            //Draws the title shadow
            spriteBatch.DrawString(Game1.titleFont, ("Make That Dungeon!"), new Vector2((MENU_STARTING_POINT.X + 45), (MENU_STARTING_POINT.Y + 5)), Color.Black);

            //Draws the title text
            spriteBatch.DrawString(Game1.titleFont, ("Make That Dungeon!"), new Vector2(MENU_STARTING_POINT.X + 40, MENU_STARTING_POINT.Y), Color.White);

            //Draws the three final menu options onto the screen along with their shadows
            spriteBatch.DrawString(Game1.playFont, ("Play"), new Vector2(MENU_STARTING_POINT.X + 153, MENU_STARTING_POINT.Y + 203), Color.Black);
            spriteBatch.DrawString(Game1.playFont, ("Play"), new Vector2(MENU_STARTING_POINT.X + 150, MENU_STARTING_POINT.Y + 200), Color.White);
            spriteBatch.DrawString(Game1.dungeonMakerFont, ("Editor"), new Vector2(MENU_STARTING_POINT.X + 153, MENU_STARTING_POINT.Y + 263), Color.Black);
            spriteBatch.DrawString(Game1.dungeonMakerFont, ("Editor"), new Vector2(MENU_STARTING_POINT.X + 150, MENU_STARTING_POINT.Y + 260), Color.White);
            spriteBatch.DrawString(Game1.quitFont, ("Back to Menu"), new Vector2(MENU_STARTING_POINT.X + 153, MENU_STARTING_POINT.Y + 323), Color.Black);
            spriteBatch.DrawString(Game1.quitFont, ("Back to Menu"), new Vector2(MENU_STARTING_POINT.X + 150, MENU_STARTING_POINT.Y + 320), Color.White);
        }

        //------------------------------------------------------
        //Method - Wrap Menu Arrows
        //Brief: Ensures the Menu Arrow loops through the Menu Items
        public void WrapMenuArrow()
        {
            // The game over screen has only two rows, so it wraps between 200 and 260; the other
            // menus wrap across three rows.
            if (Game1.currentGameState != GameState.GameOver)
            {
                if (Game1.menuArrowRectangle.Y < (int)MENU_STARTING_POINT.Y + 200)
                {
                    // Example: at Y 330, pressing W gives 270, which is below 330, so the arrow
                    // jumps to the bottom row at 450.
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 320;
                }

                else if (Game1.menuArrowRectangle.Y > (int)MENU_STARTING_POINT.Y + 320)
                {
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 200;
                }
            }
            else
            {
                if (Game1.menuArrowRectangle.Y < (int)MENU_STARTING_POINT.Y + 200)
                {
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 260;
                }
                else if (Game1.menuArrowRectangle.Y > (int)MENU_STARTING_POINT.Y + 260)
                {
                    Game1.menuArrowRectangle.Y = (int)MENU_STARTING_POINT.Y + 200;
                }
            }
        }



    } //End of Menu Class
} //End of Namespace

/*
 * Stairs is an on-screen object that moves the game on when the player touches it. NextLevel
 * builds a 24x24 box at the player's position and tests it against the lower-right quarter of the
 * first sprite frame. On overlap it writes Game1's shared state: it either goes back to the main
 * menu or moves to the next level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lorsavio
{
    public class Stairs : GameObject
    {
        #region constructor
        public Stairs(Texture2D sprite, Vector2 position, int numbSprites) : base (sprite, position, 3) { }
        #endregion
        #region public method
        /// <summary>
        /// Check if player touches item, then play level or remake level
        /// </summary>
        /// <param name="playerPosition">player position</param>
        public void NextLevel(Vector2 playerPosition) 
        {
            Rectangle playerPositionRectangle = new Rectangle((int)playerPosition.X, (int)playerPosition.Y, 24, 24);
            // The hit box starts half a frame width and half the texture height in from the
            // sprite's corner. For a 32x32 frame at (100,50) this gives (116,66,16,16).
            Rectangle stairsPositionRectangle = new Rectangle((int)Position.X + (WidthOfSingleSprite / 2), (int)Position.Y + 
                (Texture.Height / 2), (WidthOfSingleSprite/2), (Texture.Height/2));
            if (playerPositionRectangle.Intersects(stairsPositionRectangle)) 
            {
                // levelIndex counts from zero, so the last custom level is NumberOfCustomLevels -
                // 1. Outside maker mode every touch takes the else branch.
                if (Game1.isInLevelMakerMode && Game1.levelIndex == CustomLevel.NumberOfCustomLevels - 1)// if it's the last level - return to main menu
                {
                    Game1.currentGameState = GameState.MainMenu;
                    Game1.ResetGame();
                }
                else
                {
                    // CreateLevel is set and levelIndex is advanced, so the next level is built.
                    Game1.currentGameState = GameState.CreateLevel;
                    Game1.levelIndex++;
                }
            } 
        }
        #endregion
    }
}

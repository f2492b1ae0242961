/*
 * Wall picks a frame from a 42-frame sheet to match which of its eight grid neighbours are empty,
 * so edges follow the shape of the open space. A neighbour counts as empty when the object stored
 * in that cell has Position.X equal to -Level.gridSpotSize. TextureUpdate runs the cardinal scan
 * and then the diagonal scan, and each scan sets flag fields. After that it either keeps the plain
 * sprite or switches to activeSprite and chooses a frame from the combination of flags. The flags
 * are only ever set to true, so repeated calls add to earlier results.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lorsavio
{
    /// <summary>
    /// handles drawing wall in appropriate position
    /// </summary>
    class Wall : GameObject
    {
        #region field
        /// <summary>
        /// Grid indices, with X as the column (worldArray dimension 0) and Y as the row (dimension
        /// 1). They are separate from the pixel Position and are used only for neighbour lookups.
        /// </summary>
        Vector2 arrayPosition;
        /// <summary>
        /// activeSprite is the frame sheet swapped in when at least one neighbour is empty.
        /// </summary>
        Texture2D sprite, activeSprite;
        /// <summary>
        /// Each flag becomes true when the neighbouring cell in that direction holds the empty
        /// marker. Nothing in this class sets a flag back to false after construction.
        /// </summary>
        bool /*not diagonal directions*/emptySpaceTop, emptySpaceBottom, emptySpaceLeft, emptySpaceRight,
            /*diagonal directions*/emptyBottomRight, emptyBottomLeft, emptyTopRight, emptyTopLeft;
        #endregion

        #region constructor
        /// <summary>
        /// The base receives 42 sprites, which covers frames 0 to 41 chosen in TextureUpdate.
        /// wallColor tints whichever texture is drawn.
        /// </summary>
        public Wall(Texture2D sprite, Texture2D activeSprite, Vector2 position, Vector2 arrayPosition, Color wallColor) : base(sprite, position, 42) 
        {
            TintColor = wallColor;
            this.arrayPosition = arrayPosition;
            this.sprite = sprite;
            this.activeSprite = activeSprite;
            // With every flag false, a wall that has not been scanned yet is treated as fully
            // surrounded.
            emptySpaceTop = emptySpaceBottom = emptySpaceLeft = emptySpaceRight = emptyTopLeft =
                emptyTopRight = emptyBottomLeft = emptyBottomRight = false;
        }
        #endregion public methods
        /// <summary>
        /// checks all 4 cardinal directions up down left and right and if an object is in them.
        /// </summary>
        public void CardinalDirections(GameObject[,] worldArray) 
        {
            //down
            if (arrayPosition.Y < worldArray.GetLength(1) - 1 && worldArray[(int)arrayPosition.X, (int)arrayPosition.Y + 1].Position.X == -Level.gridSpotSize)
            {
                // The bounds test runs before the array index, so the lookup never leaves the
                // grid. A cell on the grid edge treats its missing neighbour as not empty. For
                // example, a wall at (3,0) skips the up check, so emptySpaceTop stays false.
                emptySpaceBottom = true;
            }
            //up
            if (arrayPosition.Y > 0 && worldArray[(int)arrayPosition.X, (int)arrayPosition.Y - 1].Position.X == -Level.gridSpotSize)
            {
                emptySpaceTop = true;
            }
            //left
            if (arrayPosition.X > 0 && worldArray[(int)arrayPosition.X - 1, (int)arrayPosition.Y].Position.X == -Level.gridSpotSize)
            {
                emptySpaceLeft = true;
            }
            //right
            if (arrayPosition.X < worldArray.GetLength(0) - 1 && worldArray[(int)arrayPosition.X+1, (int)arrayPosition.Y].Position.X == -Level.gridSpotSize)
            {
                emptySpaceRight = true;
            }
        }
        /// <summary>
        /// checks all 4 diagonal directions and if an object is in them.
        /// </summary>
        public void DiagonalDirections(GameObject[,] worldArray)
        {
            //right top
            if (arrayPosition.Y > 0 && arrayPosition.X < worldArray.GetLength(0)-1 && worldArray[(int)arrayPosition.X+1, (int)arrayPosition.Y-1].Position.X == -Level.gridSpotSize)
            {
                // A diagonal lookup needs both axes in range. For example, a wall at (0,5) skips
                // both left diagonals, and a wall in the top row skips both top diagonals.
                emptyTopRight = true;
            }
            //left top
            if (arrayPosition.Y > 0 && arrayPosition.X > 0 && worldArray[(int)arrayPosition.X-1, (int)arrayPosition.Y-1].Position.X == -Level.gridSpotSize)
            {
                emptyTopLeft = true;
            }
            //left bottom
            if (arrayPosition.X > 0 && arrayPosition.Y <worldArray.GetLength(1)-1 && worldArray[(int)arrayPosition.X-1, (int)arrayPosition.Y+1].Position.X == -Level.gridSpotSize)
            {
                emptyBottomLeft = true;
            }
            //right bottom
            if (arrayPosition.X < worldArray.GetLength(0) - 1 && arrayPosition.Y <worldArray.GetLength(1)  - 1 && 
                worldArray[(int)arrayPosition.X + 1, (int)arrayPosition.Y + 1].Position.X == -Level.gridSpotSize)
            {
                // The bottom-right check needs room on both axes, so it is skipped for the last
                // column and the last row.
                emptyBottomRight = true;
            }
        }
        /// <summary>
        /// based on where the empty space (the void) is, update the texture of the wall.
        /// </summary>
        /// <param name="worldArray">array containing all game objects</param>
        public void TextureUpdate(GameObject[,] worldArray)
        {
            // Both scans must run before the pattern tests, because the tests only read the flags
            // these scans set.
            CardinalDirections(worldArray);
            DiagonalDirections(worldArray);
            if (!emptyTopLeft && !emptyTopRight && !emptyBottomLeft && !emptyBottomRight && !emptySpaceRight 
                && !emptySpaceLeft && !emptySpaceTop && !emptySpaceBottom)
            {
                // No empty neighbour was found, so Texture stays as the constructor set it, and
                // the sheet count is reduced to one frame.
                NumberOfSpritesInSheet = 1;
            }
            else
            {
                // The pattern tests below are separate ifs with no else, so CurrentFrame ends up
                // at the last frame whose test matches. If no test matches, CurrentFrame keeps the
                // value it already had.
                Texture = activeSprite;
                    //Pointing and spaces
            if (emptySpaceBottom && emptyBottomRight && emptyBottomLeft && !emptySpaceTop && !emptySpaceLeft
                && !emptySpaceRight && !emptyTopRight && !emptyTopLeft)
                {
                    // Frames 0 to 14 are keyed mainly on the four sides: 0 to 3 for one open side,
                    // 4 and 5 for opposite pairs, 6 to 9 for corner pairs, 10 to 13 for three
                    // sides and 14 for all four. For example, only the top open, with both lower
                    // diagonals filled, gives frame 1.
                    CurrentFrame = 0;
                }
            if (emptySpaceTop && !emptySpaceBottom && !emptySpaceLeft && !emptySpaceRight && !emptyBottomRight &&
                !emptyBottomLeft)
                {
                    CurrentFrame = 1;
                }
            if (emptySpaceLeft && !emptySpaceTop && !emptySpaceBottom && !emptySpaceRight && !emptyBottomRight &&
                !emptyTopRight)
                {
                    CurrentFrame = 2;
                }
            if (emptySpaceRight && !emptySpaceTop && !emptySpaceLeft && !emptySpaceBottom && !emptyTopLeft && 
                !emptyBottomLeft)
                {
                    CurrentFrame = 3;
                }
            // Top and bottom open with left and right filled gives frame 4 whatever the diagonals
            // are. Frames 4 to 5 and 10 to 14 also ignore the diagonals.
            if (emptySpaceTop && emptySpaceBottom && !emptySpaceLeft && !emptySpaceRight)
                {
                    CurrentFrame = 4;
                }
            if (emptySpaceRight && emptySpaceLeft && !emptySpaceTop && !emptySpaceBottom)
                {
                    CurrentFrame = 5;
                }
            if (emptySpaceRight && emptySpaceTop && !emptySpaceLeft && !emptySpaceBottom && !emptyBottomLeft)
                {
                    CurrentFrame = 6;
                }
            if (emptySpaceLeft && emptySpaceTop && !emptySpaceRight && !emptyBottomRight)
                {
                    CurrentFrame = 7;
                }
            if (emptySpaceLeft && emptySpaceBottom && !emptySpaceTop && !emptySpaceRight && !emptyTopRight)
                {
                    CurrentFrame = 8;
                }
            if (emptySpaceRight && emptySpaceBottom && !emptySpaceTop && !emptySpaceLeft && !emptyTopLeft)
                {
                    CurrentFrame = 9;
                }
            if (emptySpaceTop && emptySpaceBottom && emptySpaceRight && !emptySpaceLeft)
                {
                    CurrentFrame = 10;
                }
            if (emptySpaceTop && emptySpaceBottom && emptySpaceLeft && !emptySpaceRight)
                {
                    CurrentFrame = 11;
                }
            if (emptySpaceRight && emptySpaceLeft && emptySpaceBottom && !emptySpaceTop)
                {
                    CurrentFrame = 12;
                }
            if (emptySpaceRight && emptySpaceLeft && emptySpaceTop && !emptySpaceBottom)
                {
                    CurrentFrame = 13;
                }
            if (emptySpaceRight && emptySpaceLeft && emptySpaceTop && emptySpaceBottom)
                {
                    CurrentFrame = 14;
                }
                //PointingAndIsland
            if (emptyTopRight && !emptySpaceLeft && !emptyBottomRight && !emptyBottomLeft && !emptySpaceBottom
                && !emptyTopLeft && !emptySpaceTop && !emptySpaceRight)
                {
                    // Frames 15 to 18 are for exactly one empty diagonal with all four sides and
                    // the other diagonals filled.
                    CurrentFrame = 15;
                }
            if (emptyTopLeft && !emptySpaceRight && !emptyBottomRight && !emptyBottomLeft && !emptyTopRight &&
                !emptySpaceBottom && !emptySpaceLeft && !emptySpaceTop)
                {
                    CurrentFrame = 16;
                }
            if (emptyBottomLeft && !emptySpaceTop && !emptySpaceRight && !emptyBottomRight && !emptyTopRight &&
                !emptyTopLeft && !emptySpaceBottom && !emptySpaceLeft)
                {
                    CurrentFrame = 17;
                }
            if (emptyBottomRight && !emptySpaceTop && !emptySpaceLeft && !emptyBottomLeft && !emptyTopRight &&
                !emptyTopLeft && !emptySpaceBottom && !emptySpaceRight)
                {
                    CurrentFrame = 18;
                }
                //PointingAndCone
            if (emptyTopRight && emptyBottomRight && !emptySpaceTop && !emptySpaceLeft && !emptySpaceRight &&
                !emptyBottomLeft && !emptySpaceBottom && !emptyTopLeft)
                {
                    // Frames 19 to 22 are for two empty diagonals on the same side with all four
                    // sides filled. For example, top-right and bottom-right empty gives frame 19.
                    CurrentFrame = 19;
                }
            if (emptyTopLeft && emptyBottomLeft && !emptySpaceTop && !emptySpaceLeft && !emptySpaceRight && 
                !emptyBottomRight && !emptySpaceBottom && !emptyTopRight)
                {
                    CurrentFrame = 20;
                }
            if (emptyBottomRight && emptyBottomLeft && !emptySpaceTop && !emptySpaceLeft && !emptySpaceRight &&
                !emptyTopRight && !emptyTopLeft && !emptySpaceBottom)
                {
                    CurrentFrame = 21;
                }
            if (emptyTopRight && emptyTopLeft && !emptySpaceLeft && !emptySpaceRight && 
                !emptyBottomRight && !emptyBottomLeft && !emptySpaceBottom && !emptySpaceTop)
                {
                    CurrentFrame = 22;
                }
                //BasicSpace
            if (emptySpaceBottom && emptyTopRight && !emptySpaceLeft && !emptySpaceRight && !emptyTopLeft
                && !emptySpaceTop)
                {
                    // Frames 23 to 30 pair one open side with a single empty diagonal on the far
                    // side and exclude the other far diagonal. For example, bottom open with the
                    // top-right diagonal empty and top-left filled gives frame 23.
                    CurrentFrame = 23;
                }
            if (emptySpaceBottom && emptyTopLeft && !emptySpaceLeft && !emptySpaceRight && !emptyTopRight 
                && !emptySpaceTop)
                {
                    CurrentFrame = 24;
                }
            if (emptySpaceTop && emptyBottomRight && !emptySpaceLeft && !emptySpaceRight && !emptyBottomLeft
                && !emptySpaceBottom)
                {
                    CurrentFrame = 25;
                }
            if (emptySpaceTop && emptyBottomLeft && !emptySpaceLeft && !emptySpaceRight && !emptyBottomRight
                && !emptySpaceBottom)
                {
                    CurrentFrame = 26;
                }
            if (emptySpaceLeft && emptyBottomRight && !emptySpaceTop && !emptySpaceRight && !emptyTopRight
                && !emptySpaceBottom)
                {
                    CurrentFrame = 27;
                }
            if (emptySpaceLeft && emptyTopRight && !emptySpaceBottom && !emptySpaceRight && !emptyBottomRight 
                && !emptySpaceTop)
                {
                    CurrentFrame = 28;
                }
            if (emptySpaceRight && emptyTopLeft && !emptySpaceLeft && !emptySpaceBottom && !emptyBottomLeft
                && !emptySpaceTop)
                {
                    CurrentFrame = 29;
                }
            if (emptySpaceRight && emptyBottomLeft && !emptySpaceTop && !emptySpaceLeft && !emptyTopLeft 
                && !emptySpaceBottom)
                {
                    CurrentFrame = 30;
                }
            if (emptyBottomRight && emptyTopLeft && !emptySpaceLeft && !emptySpaceRight && !emptySpaceTop 
                && !emptySpaceBottom)
                {
                    // Frames 31 and 32 are for two opposite diagonals with all four sides filled.
                    CurrentFrame = 31;
                }
            if (emptyBottomLeft && emptyTopRight && !emptySpaceLeft && !emptySpaceRight && !emptySpaceTop 
                && !emptySpaceBottom)
                {
                    CurrentFrame = 32;
                }
            if (emptySpaceTop && emptySpaceRight && !emptySpaceBottom && !emptySpaceLeft && emptyBottomLeft)
                {
                    // Frames 33 to 36 add the far diagonal to a corner pair of open sides and are
                    // the counterpart of frames 6 to 9. For example, top and right open with
                    // bottom-left empty gives 33 instead of 6.
                    CurrentFrame = 33;
                }
            if (emptySpaceTop && emptySpaceLeft && emptyBottomRight && !emptySpaceBottom && !emptySpaceRight)
                {
                    CurrentFrame = 34;
                }
            if (emptySpaceBottom && emptySpaceLeft && !emptySpaceTop && !emptySpaceRight && emptyTopRight)
                {
                    CurrentFrame = 35;
                }
            if (emptySpaceRight && !emptySpaceTop && emptySpaceBottom && !emptySpaceLeft && emptyTopLeft)
                {
                    CurrentFrame = 36;
                }
            if (emptyTopRight && emptyTopLeft && !emptySpaceTop && !emptySpaceLeft && !emptySpaceRight && 
                emptySpaceBottom)
                {
                    // Frames 37 to 40 are for one open side plus both diagonals on the opposite
                    // side. For example, bottom open with both top diagonals empty gives 37.
                    CurrentFrame = 37;
                }
            if (emptyBottomRight && emptyBottomLeft && emptySpaceTop && !emptySpaceLeft && !emptySpaceRight &&
                !emptySpaceBottom)
                {
                    CurrentFrame = 38;
                }
            if (emptySpaceLeft && emptyTopRight && emptyBottomRight && !emptySpaceTop && !emptySpaceBottom && 
                !emptySpaceRight)
                {
                    CurrentFrame = 39;
                }
            if (!emptySpaceLeft && emptyTopLeft && emptyBottomLeft && !emptySpaceTop && !emptySpaceBottom && 
                emptySpaceRight)
                {
                    CurrentFrame = 40;
                }
                //single wall
            if (!emptySpaceLeft && !emptySpaceTop && !emptySpaceBottom && !emptySpaceLeft && !emptySpaceRight && 
                emptyTopRight && emptyTopLeft && emptyBottomLeft && emptyBottomRight)
                {
                    // Frame 41 is for a wall whose four sides are all filled while all four
                    // diagonals are empty.
                    CurrentFrame = 41;
                }
            }
        }
    }
}

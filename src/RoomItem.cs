/*
 * Base for items placed in the level's item list, each holding its position in that list.
 * IsCollected takes the player's and stairs' positions and removes the item from the level when
 * either overlaps it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lorsavio
{
    /// <summary>
    /// This class handles the code for room items.
    /// </summary>
    public abstract class RoomItem : GameObject
    {
        private int listIndex;

        public RoomItem(Texture2D sprite, Vector2 position, int numbSprites, int listIndex)
            : base(sprite, position, numbSprites)
        {
            this.listIndex = listIndex;
        }

        public int Index
        {
            get { return listIndex; }
            set { listIndex = value; }
        }

        public void IsCollected(Vector2 playerPosition, Vector2 stairsPosition)
        {
            // The player's box is a fixed 24 by 24 pixels from its top-left corner, while the
            // item's box is one sprite frame wide and the full texture tall.
            if (new Rectangle((int)playerPosition.X, (int)playerPosition.Y, 24, 24).Intersects(new Rectangle((int)Position.X, (int)Position.Y, WidthOfSingleSprite, Texture.Height)))
            {
                Level.RemoveListEntity("RoomItem", listIndex);
            }

            // The stairs box is one grid cell; an item touching it is removed and the player's
            // fuel count drops by one.
            if (new Rectangle((int)stairsPosition.X, (int)stairsPosition.Y, Level.gridSpotSize, Level.gridSpotSize).Intersects(new Rectangle((int)Position.X, (int)Position.Y, WidthOfSingleSprite, Texture.Height)))
            {
                Level.RemoveListEntity("RoomItem", listIndex);
                Game1.player.FuelCount -= 1;
            }
        }
    }
}

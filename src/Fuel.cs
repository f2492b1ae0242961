/*
 * A room item with no behaviour beyond RoomItem; CustomLevel places one at each fuel-colour pixel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Lorsavio
{
    public class Fuel : RoomItem
    {
        public Fuel(Texture2D sprite, Vector2 position, int numbSprites, int listIndex)
            : base(sprite, position, numbSprites, listIndex)
        {
        }      
    }
}

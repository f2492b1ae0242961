using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lorsavio
{
    /// <summary>
    /// Health pickup; it has no own behaviour, and Level.RemoveListEntity gives the player one
    /// more health for it.
    /// </summary>
    public class HealthContainer : RoomItem
    {
        public HealthContainer(Texture2D sprite, Vector2 position, int numbSprites, int listIndex)
            : base(sprite, position, numbSprites, listIndex)
        {
        }
    }
}

/*
 * A ranged enemy: it moves and collides as Enemy1, swaps in penguin textures, and fires attacks
 * that hurt the player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lorsavio
{
    class Enemy2 : Enemy1
    {
        public Enemy2(Texture2D texture, Vector2 position, int numbSprites, int characterSpeed, int listIndex, int characterDamage, int health)
            : base(texture, position, numbSprites, characterSpeed, listIndex, characterDamage, health)
        {
            // These replace the textures that the Enemy1 constructor set.
            UpTexture = Game1.penguinUpTexture;
            DownTexture = Game1.penguinDownTexture;
            LeftTexture = Game1.penguinLeftTexture;
            RightTexture = Game1.penguinRightTexture;
        }

        public void EnemyAttack(GameTime gameTime)
        {
            // The cast maps direction by numeric value, so both Direction enums need matching
            // member order.
            Level.roomAttacks.Add(new Attack(Game1.attackTexture, Position, 4, 5, (Attack.Direction)CurrentDirection, Level.roomAttacksIndex, true));
            Level.roomAttacksIndex += 1;
            SoundManager.PlaySound(Game1.attackSound, gameTime);
            UpdateAnimation(gameTime);
        }
    }
}

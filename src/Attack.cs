using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace Lorsavio
{
    /// <summary>
    /// A projectile that moves a fixed step each update in one of four directions; the same class
    /// serves player and enemy shots, told apart by EnemyAttack.
    /// </summary>
    public class Attack : GameObject
    {
        private int attackSpeed;
        private Direction currentDirection;
        /// <summary>
        /// Position of this attack in the level's attack list, passed to Level.RemoveListEntity
        /// when it dies, so it must match the entry's real place in that list.
        /// </summary>
        private int listIndex;
        /// <summary>
        /// True for enemy shots; only these can hurt the player, and only false ones can hurt
        /// enemies.
        /// </summary>
        private bool enemyAttack;

        

        /// <summary>
        /// Declared in the same order as RoomCharacter.Direction, because Enemy2 casts one enum to
        /// the other by value.
        /// </summary>
        public enum Direction { Up, Down, Left, Right }

        public Attack(Texture2D sprite, Vector2 position, int numbSprites, int attackSpeed, Direction currentDirection, int listIndex, bool enemyAttack)
            : base(sprite, position, numbSprites)
        {
            this.currentDirection = currentDirection;
            this.attackSpeed = attackSpeed;
            this.listIndex = listIndex;
            this.EnemyAttack = enemyAttack;

        }
        
        public int Index
        {
            get
            {
                return listIndex;
            }
            set
            {
                listIndex = value;
            }
        }

        public bool EnemyAttack
        {
            get
            {
                return enemyAttack;
            }
            set
            {
                enemyAttack = value;
            }
        }

        public int AttackSpeed
        {
            get
            {
                return attackSpeed;
            }
            set
            {
                attackSpeed = value;
            }
        }

        public Attack.Direction CurrentDirection
        {
            get
            {
                return currentDirection;
            }
            set
            {
                currentDirection = value;
            }
        }

        //Method to take the player's attack and move it away from the player.
        //Updates the animation and the location of the player's attack.
        public void UpdateAttack(GameTime gametime)
        {

            //Check which direction the player is going and update the animation accordingly.
            switch (CurrentDirection)
            {
                // Frames 0 to 3 of the sprite strip map to Up, Down, Left, Right; a sprite sheet
                // needs four frames in that order.
                case Direction.Up:
                    CurrentFrame = 0;
                    Position = new Vector2(Position.X, Position.Y - attackSpeed);
                    break;
                case Direction.Down:
                    CurrentFrame = 1;
                    Position = new Vector2(Position.X, Position.Y + attackSpeed);
                    break;
                case Direction.Left:
                    CurrentFrame = 2;
                    Position = new Vector2(Position.X - attackSpeed, Position.Y);
                    break;
                case Direction.Right:
                    CurrentFrame = 3;
                    Position = new Vector2(Position.X + attackSpeed, Position.Y);
                    break;

            }

        }

        //This is the collision code for the room. It is for when the player's attack hits a wall tile in the room.
        public void RoomCollide(GameObject[,] worldArray, Type collideObject)
        {
            // Scans every tile each call, so cost grows with tilesPerLine squared. It stops at the
            // first wall hit, since a second AttackDie would remove whichever attack took this
            // one's place in the list.
            foreach (GameObject gO in worldArray)
            {

                //Checks if the gameobject is of the type given in the method
                if (gO.GetType() == collideObject)
                {

                    // Width uses one frame, not the whole strip, so the hit box matches the drawn
                    // shot.
                    if (gO.BoundingRectangle.Intersects(new Rectangle((int)this.Position.X, (int)this.Position.Y, WidthOfSingleSprite, Texture.Height)))
                    {
                        AttackDie();
                        return;
                    }
                }
            }
        }

        //This is the collision code for the player and the attacks
        public void CollideWithPlayer(Player player, GameTime gameTime)
        {
            // A dead player is skipped so a shot cannot keep hitting a corpse or be removed
            // against it.
            if (EnemyAttack == true && this.BoundingRectangle.Intersects(player.BoundingRectangle) && player.CurrentCharacterState != RoomCharacter.CharacterState.Dead)
            {
                player.RegisterHit(1, gameTime);

                if (player.Health <= 0)
                {
                    player.CurrentCharacterState = RoomCharacter.CharacterState.Dead;
                }
                AttackDie();
            }
        }

        //Removes the attack from the list
        public void AttackDie()
        {
            // Removal goes by index, so Index must be kept up to date whenever earlier entries
            // leave the list.
            Level.RemoveListEntity("Attack", listIndex);
        }


    }
}

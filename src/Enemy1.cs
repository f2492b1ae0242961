using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavio
{
    /// <summary>
    /// Enemy that steps in a random direction each move and is removed on touching the stairs.
    /// </summary>
    class Enemy1 : RoomCharacter
    {
        private int listIndex;
        /// <summary>
        /// Shared static so all enemies draw from one sequence; separate Random instances made at
        /// once could repeat the same moves.
        /// </summary>
        static Random rng = new Random();

        public Enemy1(Texture2D texture, Vector2 position, int numbSprites, int characterSpeed, int listIndex, int characterDamage, int health)
            : base(texture, position, numbSprites, characterSpeed, health)
        {
            CurrentDirection = RoomCharacter.Direction.Down;
            CurrentFrame = 1;
            Damage = characterDamage;
            UpTexture = Game1.enemyUpTexture;
            DownTexture = Game1.enemyDownTexture;
            LeftTexture = Game1.enemyLeftTexture;
            RightTexture = Game1.enemyRightTexture;
            this.listIndex = listIndex;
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

        //Method for movement 
        public void EnemyMove(GameObject[,] worldArray, Vector2 stairsPosition, GameTime gameTime)
        {
            //Generates a random number between 0-4 (0 - 3) and moves the enemy in a random direction
            switch (rng.Next(0, 4))
            {
                // Each case tests the box one Speed step ahead against the stairs tile and stays
                // put if they would meet, so enemies do not walk onto the stairs.
                case 0:
                    
                    //This checks if the next position will intersect with the stairs. If it does not, the enemy moves
                    if (new Rectangle((int)stairsPosition.X, (int)stairsPosition.Y, Level.gridSpotSize, Level.gridSpotSize).Intersects(new Rectangle((int)this.Position.X, (int)this.Position.Y - Speed, WidthOfSingleSprite, Texture.Height)) == false)
                    {
                        CharacterMove(Direction.Up, worldArray);
                    }
                    break;
                case 1:
                    if (new Rectangle((int)stairsPosition.X, (int)stairsPosition.Y, Level.gridSpotSize, Level.gridSpotSize).Intersects(new Rectangle((int)this.Position.X - Speed, (int)this.Position.Y, WidthOfSingleSprite, Texture.Height)) == false)
                    {
                        CharacterMove(Direction.Left, worldArray);
                    }
                    break;
                case 2:
                    if (new Rectangle((int)stairsPosition.X, (int)stairsPosition.Y, Level.gridSpotSize, Level.gridSpotSize).Intersects(new Rectangle((int)this.Position.X, (int)this.Position.Y + Speed, WidthOfSingleSprite, Texture.Height)) == false)
                    {
                        CharacterMove(Direction.Down, worldArray);
                    }
                    break;
                case 3:
                    if (new Rectangle((int)stairsPosition.X, (int)stairsPosition.Y, Level.gridSpotSize, Level.gridSpotSize).Intersects(new Rectangle((int)this.Position.X + Speed, (int)this.Position.Y, WidthOfSingleSprite, Texture.Height)) == false)
                    {
                        CharacterMove(Direction.Right, worldArray);
                    }
                    break;
            }

            //This checks, if the enemy is touching the stairs tile. If the enemy is touching the stairs tile it will remove itself.
            if (new Rectangle((int)stairsPosition.X, (int)stairsPosition.Y, Level.gridSpotSize, Level.gridSpotSize).Intersects(new Rectangle((int)this.Position.X, (int)this.Position.Y, WidthOfSingleSprite, Texture.Height)))
            {
                // Still caught here when the enemy ends up on the stairs anyway, for example if it
                // spawned overlapping them.
                Level.RemoveListEntity("Enemy", listIndex);
            }

            UpdateAnimation(gameTime);
        }

        //This is the collision code for the player and the enemy
        public void CollideWithPlayer(Player player, GameTime gameTime)
        {
            // Deals Damage on every update while overlapping; any limit on repeat hits is left to
            // RegisterHit.
            if (this.BoundingRectangle.Intersects(player.BoundingRectangle) && player.CurrentCharacterState != RoomCharacter.CharacterState.Dead)
            {
                player.RegisterHit(this.Damage, gameTime);
                if (player.Health <= 0)
                {
                    player.CurrentCharacterState = RoomCharacter.CharacterState.Dead;
                }

            }
        }

        //Method to remove the enemy and the player's attack from the game, after a collision with the player's attack.
        public void EnemyDie(List<Attack> list, GameTime gameTime)
        {
            //Checks if the attack list is greater than 0
            if (list.Count > 0)
            {
                //goes through the attack list.
                for (int i = 0; i < list.Count; i++)
                {
                    //Checks that the attack is the player's attack.
                    if (list[i].EnemyAttack == false)
                    {
                        // Both boxes use a single frame width so hits match the drawn sprites.
                        if (new Rectangle((int)list[i].Position.X, (int)list[i].Position.Y, list[i].WidthOfSingleSprite, list[i].Texture.Height).Intersects(new Rectangle((int)this.Position.X, (int)this.Position.Y, WidthOfSingleSprite, Texture.Height)))
                        {

                            //Checks if the enemy's current health is not greater than 1, which will cause death to the enemy.
                            if (Health <= 1)
                            {
                                //The enemy dies
                                Level.roomEffects.Add(new SpecialEffect(Game1.enemyDeathEffectTexture, Position, 6, Level.roomEffectsIndex));
                                // Health of 1 or less means this hit kills; the shot is removed as
                                // well so it cannot hit again.
                                Level.RemoveListEntity("Enemy", listIndex);
                                // The loop carries on after removals, so list entries shift
                                // beneath i and one may be skipped in this pass.
                                list[i].AttackDie();

                            }
                            else
                            {
                                //Deals damage to the enemy.
                                RegisterHit(1, gameTime);
                                list[i].AttackDie();
                            }
                        }
                    }
                }
            }
        }
    }
}

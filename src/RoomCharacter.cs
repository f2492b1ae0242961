using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;

namespace Lorsavio
{
    public abstract class RoomCharacter : GameObject
    {
        /// <summary>
        /// integer that represents the speed of the character (how many units do they move per frame)
        /// </summary>
        private int speed;
        public enum Direction
        {
            Up,
            Down,
            Left,
            Right
        };

        /// <summary>
        /// the direction of the sprite the character is currently facing
        /// and the "texture" (sprite) to display as the character is moving in the specified direction
        /// </summary>
        private Direction currentDirection;
        public Texture2D UpTexture { get; set; }
        public Texture2D DownTexture { get; set; }
        public Texture2D LeftTexture { get; set; }
        public Texture2D RightTexture { get; set; }
        private int health;
        public enum CharacterState
        {
            Moving,
            Attacking,
            Hit,
            Dead
        }

        private CharacterState currentCharacterState;
        private int damage;
        private int stateTimer;
        /// <summary>
        /// Constructor that will build the character
        /// </summary>
        /// <param name="sprite">The character's texture (entire sprite sheet)</param>
        /// <param name="position">The x/y coordinate for the character's position in the game world</param>
        /// <param name="numbSprites">
        /// integer of how many sprites are on the sprite sheet
        /// </param>
        /// <param name="characterSpeed">how fast the character moves</param>
        /// <param name="health">the character's starting health</param>
        public RoomCharacter(Texture2D sprite, Vector2 position, int numbSprites, int characterSpeed, int health) : base(sprite, position, numbSprites)
        {
            // Values go through the properties, which store them unchecked, so zero or negative
            // speed and health are accepted.
            this.Speed = characterSpeed;
            this.Health = health;
        }
        public int Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        public Direction CurrentDirection
        {
            get { return currentDirection; }
            set { currentDirection = value; }
        }
        public int Health
        {
            get { return health; }
            set { health = value; }
        }
        public int StateTimer
        {
            get { return stateTimer; }
            set { stateTimer = value; }
        }
        public int Damage
        {
            get { return damage; }
            set { damage = value; }
        }
        public CharacterState CurrentCharacterState
        {
            get { return currentCharacterState; }
            set { currentCharacterState = value; }
        }
        /// <summary>
        /// Method that will change the current direction of the character
        /// </summary>
        #region ChangeDirection(Direction dir, Texture2D directionTexture)
        /// <param name="dir">The direction to change to</param>
        /// <param name="directionTexture">The new texture for the character's sprite</param>
        public void ChangeDirection(Direction dir, Texture2D directionTexture)
        {
            CurrentDirection = dir;
            // Swapping Texture also changes the height used by later collision probes in
            // CharacterMove.
            Texture = directionTexture;
        }
        #endregion
        /// <summary>
        /// Method that moves the character in the specified direction
        /// </summary>
        #region CharacterMove(Direction dir, GameObject[,] worldArray)
        /// <param name="dir">Direction to move the character</param>
        /// <param name="worldArray">2-d Array of game objects in the world. Necessary because the character needs to know what spaces are solid walls</param>
        public void CharacterMove(Direction dir, GameObject[,] worldArray)
        {
            switch (dir)
            {
                // Each direction follows a similar pattern. First, if the current direction is different
                // from the desired direction, the have the character face the desired direction (prevents moonwalking)
                // 
                // Next, determine if we can move that direction. If so, move. If not, stand still until they can move that way.
                // 
                // In other words, the character moves by its speed in any direction if it's not blocked.
                // 
                // This is the case for Up, Down, Left, and Right
                #region Up
                case Direction.Up:
                    if (!(CurrentDirection == dir))
                    {
                        // Facing is updated before the probe and even when the move is blocked.
                        // The probe then uses the new texture's height.
                        ChangeDirection(dir, UpTexture);
                    }
                    // The probe is the whole Speed step ahead, so the move is all or nothing. With
                    // Speed 4 and a 3-unit gap the character stays put, stopping up to Speed-1
                    // units short of a wall.
                    if (!IsCharacterCollide(worldArray, new Rectangle((int)this.Position.X, (int)this.Position.Y - Speed, this.WidthOfSingleSprite, this.Texture.Height)
                        , typeof(Wall)))
                    {
                        this.Position = new Vector2(this.Position.X, this.Position.Y - Speed);
                    }
                    break;
                #endregion
                #region Down
                case Direction.Down:
                    if (!(CurrentDirection == dir))
                    {
                        ChangeDirection(dir, DownTexture);
                    }
                    if (!IsCharacterCollide(worldArray, new Rectangle((int)this.Position.X, (int)this.Position.Y + Speed, this.WidthOfSingleSprite, this.Texture.Height)
                        , typeof(Wall)))
                    {
                        this.Position = new Vector2(this.Position.X, this.Position.Y + Speed);
                    }
                    break;
                #endregion
                #region Left
                case Direction.Left:
                    if (!(CurrentDirection == dir))
                    {
                        ChangeDirection(dir, LeftTexture);
                    }
                    if (!IsCharacterCollide(worldArray, new Rectangle((int)this.Position.X - Speed, (int)this.Position.Y, this.WidthOfSingleSprite, this.Texture.Height)
                        , typeof(Wall)))
                    {
                        this.Position = new Vector2(this.Position.X - Speed, this.Position.Y);
                    }
                    break;
                #endregion
                #region Right
                case Direction.Right:
                    if (!(CurrentDirection == dir))
                    {
                        ChangeDirection(dir, RightTexture);
                    }
                    if (!IsCharacterCollide(worldArray, new Rectangle((int)this.Position.X + Speed, (int)this.Position.Y, this.WidthOfSingleSprite, this.Texture.Height)
                        , typeof(Wall)))
                    {
                        this.Position = new Vector2(this.Position.X + Speed, this.Position.Y);
                    }
                    break;
                    #endregion
            }
        }
        #endregion
        /// <summary>
        /// Method that determines if the character will collide with a specific type. 
        /// </summary>
        /// <param name="worldArray">Two dimensional array of game objects that represent the state of the current room. Stored as a grid of game objects.</param>
        /// <param name="characterRect">The "player" will represent a rectangle as they move around the world. This rectangle needs to be compared
        /// to the location of the walls to see if the player is running into a wall</param>
        /// <param name="collideObject">Type that represents an Object that causes the player to not be able to pass through (i.e walls)</param>
        /// <returns>Whether the character is colliding with a specific type</returns>
        public bool IsCharacterCollide(GameObject[,] worldArray, Rectangle characterRect, Type collideObject)
        {
            #region Loop through grid to see if player will collide if they move
            int upperBoundRow = worldArray.GetUpperBound(0);
            int upperBoundCol = worldArray.GetUpperBound(1);
            int lowerRow = worldArray.GetLowerBound(0);
            int lowerCol = worldArray.GetLowerBound(1);
            // The loop uses each dimension's own bounds, so arrays with non-zero lower bounds are
            // scanned fully.
            for (int row = lowerRow; row <= upperBoundRow; row++)
            {
                for (int col = lowerCol; col <= upperBoundCol; col++)
                {
                    GameObject item = worldArray[row, col];
                    // Only an exact type match counts, so a subclass of the given type does not
                    // block. Every cell must hold an object, because GetType on an empty cell
                    // throws.
                    if (item.GetType() == collideObject)
                    {
                        // The first intersecting cell ends the search. Rectangles that only share
                        // an edge do not intersect, so a character can stand flush against a wall.
                        if (item.BoundingRectangle.Intersects(characterRect))
                        {
                            return true;
                        }

                    }

                }
            }
            #endregion
            return false;
        }
        /// <summary>
        /// Registers a hit for the specified character, checks for dead state
        /// </summary>
        /// <param name="damageAmount">The amount of health to take away</param>
        /// <param name="gameTime">The current game time, used for playing sounds</param>
        public void RegisterHit(int damageAmount, GameTime gameTime)
        {
            // A character already in Hit ignores further hits until CheckStateChange clears it.
            // This gives a short window where damage cannot stack.
            if (!(CurrentCharacterState == CharacterState.Hit))
            {
                // The state is set to Hit before the death check so that Dead can override it in
                // the same call.
                CurrentCharacterState = RoomCharacter.CharacterState.Hit;
                TintColor = Color.Red;
                SoundManager.PlaySound(Game1.enemyDamagedSound, gameTime);
                Health -= damageAmount;
                if (Health <= 0)
                {
                    // Health is clamped so it never stays negative. For example, 3 health minus 5
                    // damage leaves 0, not -2.
                    Health = 0;
                    SoundManager.PlaySound(Game1.deathSound, gameTime);
                    CurrentCharacterState = RoomCharacter.CharacterState.Dead;
                }

            }
        }
        /// <summary>
        /// Method that sets the hit state back to moving after the character has been hit. 
        /// </summary>
        public void CheckStateChange()
        {
            // Only Hit is timed. Dead and the other states are never changed by this method.
            if (CurrentCharacterState == CharacterState.Hit)
            {
                // The timer counts calls made while in Hit. Starting from 0, calls 1 to 60 raise
                // it to 60 and call 61 recovers, so at one call per frame the hit lasts 61 frames.
                if (StateTimer >= 60)
                {
                    this.CurrentCharacterState = RoomCharacter.CharacterState.Moving;
                    this.TintColor = Color.White;
                    // The timer is reset here so the next hit starts counting from 0.
                    this.StateTimer = 0;
                }
                else
                {
                    StateTimer++;
                }
            }
        }
    }
}

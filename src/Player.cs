/*
 * Moves and animates the player from gamepad one when it is connected, or from the keyboard
 * otherwise, using keys set through write-only control properties. PlayerMove runs once per update
 * with the level grid: each direction pressed calls CharacterMove, the throttled step sound and
 * UpdateAnimation. An attack fires when its button or key is released, adding an Attack to
 * Level.roomAttacks under the next Level.roomAttacksIndex. Previous input states are kept in
 * fields so a release can be told from a hold.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Lorsavio
{
    public class Player : RoomCharacter
    {
        private KeyboardState keyState, oldState;
        private GamePadState gpState, prevGP;
        /// <summary>
        /// Static, so all Player instances share it, and it is read by the base constructor call
        /// before the constructor body runs.
        /// </summary>
        private static int playerHealth;
        private Keys controlUp, controlDown, controlLeft, controlRight, controlAttack;
        private int fuelCollected;

        public Player(Texture2D texture, Vector2 position, int numbSprites, int characterSpeed) : base(texture, position, numbSprites, characterSpeed, playerHealth)
        {
            //Sets sprite to be facing down
            CurrentDirection = Direction.Down;

            //Sets current frame to be in the middle of the animation
            CurrentFrame = 1;

            //Sets health
            Health = 3;
            // Health is set to 3 whatever the base was given; copying it here makes 3 the value
            // the next Player's base constructor receives.
            playerHealth = Health;

            //Sets all the textures
            UpTexture = Game1.playerUpTexture;
            DownTexture = Game1.playerDownTexture;
            LeftTexture = Game1.playerLeftTexture;
            RightTexture = Game1.playerRightTexture;
        }

        /// <summary>
        /// RoomItem lowers this by one when an item touches the stairs.
        /// </summary>
        public int FuelCount
        {
            get { return fuelCollected; }
            set { fuelCollected = value; }
        }

        #region Controls

        public Keys UpControl
        {
            set { controlUp = value; }
        }

        public Keys DownControl
        {
            set { controlDown = value; }
        }

        public Keys LeftControl
        {
            set { controlLeft = value; }
        }

        public Keys RightControl
        {
            set { controlRight = value; }
        }

        public Keys AttackControl
        {
            set { controlAttack = value; }
        }
        #endregion

        public void PlayerMove(GameObject[,] worldArray, GameTime gameTime)
        {
            gpState = GamePad.GetState(PlayerIndex.One);

            // A connected gamepad takes over for the whole frame, and the keyboard is not read.
            if (gpState.IsConnected)
            {
                //Moves the player
                if (gpState.ThumbSticks.Left.X > 0)
                {
                    CharacterMove(Direction.Right, worldArray);
                    SoundManager.PlaySound(Game1.playerStepSound, gameTime); //Calls method in the SoundManager for player sounds.  Can be used for attacking, items, etc
                    UpdateAnimation(gameTime); //Calls an implementation of the method from RoomCharacter
                }
                else if (gpState.ThumbSticks.Left.X < 0)
                {
                    CharacterMove(Direction.Left, worldArray);
                    SoundManager.PlaySound(Game1.playerStepSound, gameTime);
                    UpdateAnimation(gameTime);
                }
                // The Y test is separate from the X test, so a diagonal stick moves the player on
                // both axes in one frame, calling the step sound and animation twice.
                if (gpState.ThumbSticks.Left.Y > 0)
                {
                    CharacterMove(Direction.Up, worldArray);
                    SoundManager.PlaySound(Game1.playerStepSound, gameTime);
                    UpdateAnimation(gameTime);
                }
                else if (gpState.ThumbSticks.Left.Y < 0)
                {
                    CharacterMove(Direction.Down, worldArray);
                    SoundManager.PlaySound(Game1.playerStepSound, gameTime);
                    UpdateAnimation(gameTime);
                }


                //Attacks with a sword
                if (prevGP.IsButtonDown(Buttons.X) && gpState.IsButtonUp(Buttons.X))
                {
                    // Fires on the frame X goes from down to up, so holding X gives one attack on
                    // release rather than one each frame.
                    CurrentCharacterState = CharacterState.Attacking;
                    // The direction cast goes by underlying enum value, so both Direction enums
                    // must list their members in the same order.
                    Level.roomAttacks.Add(new Attack(Game1.attackTexture, Position, 4, 8, (Attack.Direction)CurrentDirection, Level.roomAttacksIndex, false));
                    Level.roomAttacksIndex++;
                    SoundManager.PlaySound(Game1.attackSound, gameTime);
                    UpdateAnimation(gameTime);
                }
                // Stored each connected frame as the baseline for next frame's release test.
                prevGP = gpState;
            }
            else
            {
                keyState = Keyboard.GetState();

                //Moves the player
                Keys[] keys = keyState.GetPressedKeys();

                // Each pressed key that matches a control moves the player, so up with left moves
                // diagonally, and up with down moves both ways in one frame.
                if (keys.Length != 0)
                {
                    foreach (Keys key in keys)
                    {
                        if (key == controlUp)
                        {
                            CharacterMove(Direction.Up, worldArray);
                            SoundManager.PlaySound(Game1.playerStepSound, gameTime); //Calls method in the SoundManager for player sounds.  Can be used for attacking, items, etc
                            UpdateAnimation(gameTime); //Calls an implementation of the method from RoomCharacter
                        }
                        else if (key == controlDown)
                        {
                            CharacterMove(Direction.Down, worldArray);
                            SoundManager.PlaySound(Game1.playerStepSound, gameTime);
                            UpdateAnimation(gameTime);
                        }
                        else if (key == controlLeft)
                        {
                            CharacterMove(Direction.Left, worldArray);
                            SoundManager.PlaySound(Game1.playerStepSound, gameTime);
                            UpdateAnimation(gameTime);
                        }
                        else if (key == controlRight)
                        {
                            CharacterMove(Direction.Right, worldArray);
                            SoundManager.PlaySound(Game1.playerStepSound, gameTime);
                            UpdateAnimation(gameTime);
                        }
                    }
                }
                else
                {
                    // With no key held the sprite returns to frame 1, the middle standing frame.
                    CurrentFrame = 1;
                }


                //Attacks with a sword
                if (oldState.IsKeyDown(controlAttack) && keyState.IsKeyUp(controlAttack))
                {
                    Level.roomAttacks.Add(new Attack(Game1.attackTexture, Position, 4, 8, (Attack.Direction)CurrentDirection, Level.roomAttacksIndex, false));
                    Level.roomAttacksIndex++;
                    SoundManager.PlaySound(Game1.attackSound, gameTime);
                    UpdateAnimation(gameTime);
                }
                oldState = keyState;
            }




        }
    }
}

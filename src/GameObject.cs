using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lorsavio
{
    /// <summary>
    /// Base of every sprite: a sheet of equal frames side by side, of which one is drawn at a
    /// time.
    /// </summary>
    public abstract class GameObject
    {
        /// <summary>
        /// Seconds each frame shows while UpdateAnimation steps through the sheet.
        /// </summary>
        private const double SECONDS_PER_FRAME = 0.1;
        private double animationTimer;

        public GameObject(Texture2D sprite, Vector2 position, int numbSprites)
        {
            Texture = sprite;
            Position = position;
            NumberOfSpritesInSheet = numbSprites;
            TintColor = Color.White;
        }

        public Texture2D Texture { get; set; }
        public Vector2 Position { get; set; }
        public int NumberOfSpritesInSheet { get; set; }
        public int CurrentFrame { get; set; }
        public Color TintColor { get; set; }

        /// <summary>
        /// Worked out when read, since Wall swaps both the texture and the frame count later.
        /// </summary>
        public int WidthOfSingleSprite
        {
            get { return Texture.Width / NumberOfSpritesInSheet; }
        }

        /// <summary>
        /// One frame wide and the whole sheet tall, at Position.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get { return new Rectangle((int)Position.X, (int)Position.Y, WidthOfSingleSprite, Texture.Height); }
        }

        /// <summary>
        /// Draws the current frame with the tint.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Texture, Position, new Rectangle(CurrentFrame * WidthOfSingleSprite, 0, WidthOfSingleSprite, Texture.Height), TintColor);
        }

        /// <summary>
        /// Steps to the next frame once its time is up, and back to the first after the last.
        /// </summary>
        public virtual void UpdateAnimation(GameTime gameTime)
        {
            animationTimer += gameTime.ElapsedGameTime.TotalSeconds;
            if (animationTimer >= SECONDS_PER_FRAME)
            {
                CurrentFrame = (CurrentFrame + 1) % NumberOfSpritesInSheet;
                animationTimer = 0;
            }
        }
    }
}

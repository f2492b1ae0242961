/*
 * A one-shot animation that moves to its next frame every tenth of a second. After its last frame
 * it marks itself inactive and removes itself from the level's effect list by its stored index.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lorsavio
{
    public class SpecialEffect : GameObject
    {
        private double fps;
        private double secondsPerFrame;
        private double timeCounter;

        /// <summary>
        /// Must match the effect's slot in the level's list for its removal to hit it.
        /// </summary>
        private int listIndex;
        private bool active;

        public SpecialEffect(Texture2D texture, Vector2 position, int numbSprites, int listIndex)
            : base(texture, position, numbSprites)
        {
            this.listIndex = listIndex;
            active = true;
            // Ten frames a second, so a six-frame effect shows for 0.6 seconds.
            fps = 10;
            secondsPerFrame = 1.0 / fps;
        }

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public int Index
        {
            get { return listIndex; }
            set { listIndex = value; }
        }

        public override void UpdateAnimation(GameTime gameTime)
        {
            if (Active)
            {
                timeCounter += gameTime.ElapsedGameTime.TotalSeconds;
                if (timeCounter >= secondsPerFrame)
                {
                    // Frames count from zero, so reaching NumberOfSpritesInSheet means the last
                    // frame has been shown.
                    CurrentFrame++;
                    if (CurrentFrame >= NumberOfSpritesInSheet)
                    {
                        Active = false;
                        Level.RemoveListEntity("SpecialEffect", listIndex);
                    }
                    // Subtracting rather than zeroing keeps leftover time: with 0.25 s elapsed one
                    // frame advances and 0.15 s remains, so the next call advances again.
                    timeCounter -= secondsPerFrame;
                }
            }
        }
    }
}

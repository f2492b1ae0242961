/*
 * Plays the game's sounds through one static method, chosen by comparing the passed effect with
 * the sounds held in Game1. The step sound is throttled by a shared countdown, the theme loops
 * through a stored instance, and each other known sound plays at once; an effect matching none is
 * ignored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Lorsavio
{
    class SoundManager
    {
        static float initialTimer = 0.15f;
        static float timer = 0.15f;
        static SoundEffectInstance soundEffectInstance;


        public static void PlaySound(SoundEffect sound, GameTime gameTime)
        {
            //Sets the master volume for the game
            SoundEffect.MasterVolume = 0.2f;
            if (sound == Game1.playerStepSound)
            {
                // At 60 frames a second each call takes about 0.0167 from the 0.15 countdown, so a
                // step plays roughly every nine or ten moving frames; Player calls this once per
                // direction, so diagonal movement drains it twice as fast.
                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                timer -= elapsed;
                if (timer < 0.0f)
                {
                    sound.Play();

                    timer = initialTimer;
                }
            }

            else if (sound == Game1.attackSound)
            {
                sound.Play();
            }

            else if (sound == Game1.itemCollectSound)
            {
                sound.Play();
            }

            else if (sound == Game1.enemyDamagedSound)
            {
                sound.Play();
            }

            else if (sound == Game1.stairsSound)
            {
                sound.Play();
            }

            else if (sound == Game1.deathSound)
            {
                sound.Play();
            }

            else if (sound == Game1.dungeonTheme)
            {
                try
                {
                    // Each call makes a new looping instance and overwrites the field, so only the
                    // latest one is kept.
                    soundEffectInstance = sound.CreateInstance();
                    soundEffectInstance.IsLooped = true;

                    soundEffectInstance.Play();
                }
                catch
                {

                }

            }
        }
    }
}

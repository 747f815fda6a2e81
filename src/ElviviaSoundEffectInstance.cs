/*
 * Pairs a name with a sound instance; Play and Stop reach the wrapped SoundEffectInstance only
 * when the SoundManager singleton reports that music is possible, so that singleton must already
 * exist.
 */
using System;
using Microsoft.Xna.Framework.Audio;

namespace SovietChallengeJavelin1980
{
    public class ElviviaSoundEffectInstance
    {
        public String name;
        public SoundEffectInstance instance;

        public void Play()
        {
            if (SoundManager.GetInstance().IsMusicPossible())
            {
                instance.Play();
            }
        }

        public void Stop()
        {
            if (SoundManager.GetInstance().IsMusicPossible())
            {
                instance.Stop();
            }
        }
    }
}

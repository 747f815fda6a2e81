/*
 * A singleton that loads named sound effects, plays Android MediaPlayer music by raw resource id,
 * and runs timed linear volume fades. Fades are queued with their start time and advanced by
 * ProcessFades on each call with the current game time; each fade is dropped once it finishes.
 * Backup writes the audience and applause volumes and the pending fades as XML through Storage.
 * Restore reads them back and relinks each fade to its sound by name through GetSound.
 * GetInstance(content) has to run first; until then the parameterless GetInstance returns null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980
{
    class SoundManager
    {
        /// <summary>
        /// The resource id of the last music started, or -1 before any; PlayMusic uses it to avoid
        /// restarting menu music that is already playing.
        /// </summary>
        protected int playId = -1;

        /// <summary>
        /// Starts true and is cleared only after Restore has loaded a file and parsed every part of
        /// it without an exception.
        /// </summary>
        public bool restoreFailed = true;

        public List<ElviviaSoundEffectInstance> throwYell = new List<ElviviaSoundEffectInstance>();
        
        public ElviviaSoundEffectInstance audience;
        public ElviviaSoundEffectInstance applause;
        public ElviviaSoundEffectInstance javelinLaunch;
        public ElviviaSoundEffectInstance javelinLanding;
        public ElviviaSoundEffectInstance footStep;
        
        /// <summary>
        /// Every sound created through LoadSound, in load order; GetSound searches this list.
        /// </summary>
        public List<ElviviaSoundEffectInstance> sounds = new List<ElviviaSoundEffectInstance>();

        public ElviviaSoundEffectInstance pim;

        protected const string FILE_NAME = "SOUND_MANAGER";

        /// <summary>
        /// Null until PlayMusic runs, and null again after StopSong releases it.
        /// </summary>
        protected Android.Media.MediaPlayer player;

        protected const String X_AUDIENCE_VOLUME = "audience_volume";
        protected const String X_APPLAUSE_VOLUME = "applause_volume";
        protected const String X_FADES = "fades";

        public void Play(ElviviaSoundEffectInstance sfx)
        {
            if (sfx != null)
            {
                sfx.Play();
            }
        }

        /// <summary>
        /// Unlike Play, this does not check for null.
        /// </summary>
        public void Stop(ElviviaSoundEffectInstance sound)
        {
            sound.Stop();
        }

        public bool IsMusicPossible()
        {
            return isMusicPossible;
        }

        /// <summary>
        /// Volumes are written with the invariant culture so that Restore's float casts parse them
        /// the same way in any locale; a missing sound is written as 0.
        /// </summary>
        public void ToXml(XElement xmlRoot)
        {
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            if (audience != null && audience.instance != null)
            {
                xmlRoot.Add(new XElement(X_AUDIENCE_VOLUME, audience.instance.Volume.ToString(culture)));
            }
            else
            {
                xmlRoot.Add(new XElement(X_AUDIENCE_VOLUME, 0));
            }

            if (applause != null && applause.instance != null)
            {
                xmlRoot.Add(new XElement(X_APPLAUSE_VOLUME, applause.instance.Volume.ToString(culture)));
            }
            else
            {
                xmlRoot.Add(new XElement(X_APPLAUSE_VOLUME, 0));
            }

            XElement xFades = new XElement(X_FADES);
            xmlRoot.Add(xFades);
            foreach (Fade f in fades)
            {
                f.ToXml(xFades, culture);
            }
            return;
        }

        public void Backup()
        {
            // Any exception while building or saving the backup is swallowed, so nothing is saved.
            try
            {
                XDocument xml = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
                XElement xmlRoot = new XElement("root");
                xml.Add(xmlRoot);
                ToXml(xmlRoot);
                Data.Storage.Save(xml, FILE_NAME);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A linear search that returns the first sound with an equal name, or null when no sound
        /// matches.
        /// </summary>
        public ElviviaSoundEffectInstance GetSound(string name)
        {
            foreach (ElviviaSoundEffectInstance sei in sounds)
            {
                if (sei.name == name)
                {
                    return sei;
                }
            }
            return null;
        }

        public void Restore()
        {
            try
            {
                // When Load yields null, nothing changes and restoreFailed stays true.
                XDocument xml = Data.Storage.Load(FILE_NAME);
                if (xml != null)
                {
                    if (audience != null && audience.instance != null)
                    {
                        audience.instance.Volume = (float)xml.Root.Element(X_AUDIENCE_VOLUME);
                    }

                    if (applause != null && applause.instance != null)
                    {
                        applause.instance.Volume = (float)xml.Root.Element(X_APPLAUSE_VOLUME);
                    }

                    // Restored fades are appended to any already queued; each keeps its saved
                    // start time, which ProcessFade measures elapsed time from.
                    IEnumerable<XElement> xFades = xml.Root.Element(X_FADES).Elements("fade");
                    foreach (XElement xFade in xFades)
                    {
                        ElviviaSoundEffectInstance instance = GetSound(xFade.Element(Fade.SOUND_NAME).Value);
                        fades.Add(new Fade(instance, xFade));
                    }
                    restoreFailed = false;
                }
            }
            catch (Exception e)
            {
                // On any exception the message is logged and restoreFailed stays true; values
                // applied before the failure are kept.
                Game1.debugInfo.Add(e.Message);
            }
        }

        /// <summary>
        /// A null sound is ignored. fadeLength is in milliseconds, matching the elapsed
        /// milliseconds that ProcessFade compares it against.
        /// </summary>
        public void AddFade(ElviviaSoundEffectInstance sound, float startVolume, float endVolume, TimeSpan currentTime, float fadeLength)
        {
            if (sound == null)
            {
                return;
            }

            Fade fade = new Fade();
            fade.sound = sound;
            fade.startVolume = startVolume;
            fade.endVolume = endVolume;
            fade.startTime = currentTime;
            fade.fadeLength = fadeLength;
            fades.Add(fade);
        }

        public void ProcessFades(TimeSpan currentTime)
        {
            // Finished fades are collected and removed after the loop, because removing from a
            // List while enumerating it with foreach throws.
            List<Fade> garbage = new List<Fade>();
            foreach (SoundManager.Fade fade in fades)
            {
                if (!fade.ProcessFade(currentTime))
                {
                    garbage.Add(fade);
                }
            }

            foreach (SoundManager.Fade trash in garbage)
            {
                fades.Remove(trash);
            }
        }

        public void StopSong()
        {
            // Reset and Release free the native player, and nulling the field lets PlayMusic tell
            // that no music is active.
            if (IsMusicPossible() && player != null)
            {
                player.Reset();
                player.Release();
                player = null;
            }
        }

        public void StopTitleMusic()
        {
            StopSong();
        }

        public void FadeTitleMusic(float level)
        {
        }

        public void PlayMusic(int resourceId, float level, bool repeat = false)
        {
            // Only menu music that is already playing is left running when requested again; any
            // other request restarts playback, even for the same track.
            if (player != null && player.IsPlaying == true && Resource.Raw.menu == playId && resourceId == playId)
            {
                return;
            }

            if (player != null)
            {
                player.Reset();
                player.Release();
            }

            // The player is created against the game's Activity; looping and volume are set before
            // Start.
            player = Android.Media.MediaPlayer.Create(Microsoft.Xna.Framework.Game.Activity, resourceId);
            player.Looping = repeat;
            player.SetVolume(level, level);
            player.Start();
            playId = resourceId;
        }

        public void PlayTitleMusic(float level)
        {
            PlayMusic(Resource.Raw.menu, level, true);
        }

        public const float AUDIENCE_VOLUME = 0.25f;
        public const float MENU_MUSIC_VOLUME = 0.45f;

        /// <summary>
        /// Stop(true) halts the looping audience and applause immediately.
        /// </summary>
        public void StopSounds()
        {
            if (audience != null && audience.instance != null)
            {
                audience.instance.Stop(true);
            }

            if (applause != null && applause.instance != null)
            {
                applause.instance.Stop(true);
            }
        }

        /// <summary>
        /// One linear volume ramp for one sound, from startVolume to endVolume over fadeLength
        /// milliseconds from startTime.
        /// </summary>
        public class Fade
        {
            protected const string FADE = "fade";
            public const String SOUND_NAME = "sound_name";
            protected const String START_VOLUME = "start_volume";
            protected const String END_VOLUME = "end_volume";
            protected const String START_TIME = "start_time";
            protected const String FADE_LENGTH = "fade_length";

            public ElviviaSoundEffectInstance sound;
            public float startVolume;
            public float endVolume;
            public TimeSpan startTime;
            public float fadeLength;

            public Fade()
            {
            }

            /// <summary>
            /// Reads the elements written by ToXml; the start time is rebuilt from its stored tick
            /// count.
            /// </summary>
            public Fade(ElviviaSoundEffectInstance instance, XElement xFade)
            {
                sound = instance;
                startVolume = (float)xFade.Element(START_VOLUME);
                endVolume = (float)xFade.Element(END_VOLUME);
                startTime = new TimeSpan((long)xFade.Element(START_TIME));
                fadeLength = (float)xFade.Element(FADE_LENGTH);
            }

            public void ToXml(XElement xmlRoot, System.Globalization.CultureInfo culture)
            {
                XElement xFade = new XElement(FADE);
                xmlRoot.Add(xFade);
                xFade.Add(new XElement(SOUND_NAME, sound.name));
                xFade.Add(new XElement(START_VOLUME, startVolume.ToString(culture)));
                xFade.Add(new XElement(END_VOLUME, endVolume.ToString(culture)));
                // Storing ticks as an integer keeps the TimeSpan exact across a save and restore.
                xFade.Add(new XElement(START_TIME, startTime.Ticks));
                xFade.Add(new XElement(FADE_LENGTH, fadeLength.ToString(culture)));
            }

            // Return false if the fade is finished and should be deleted.
            public bool ProcessFade(TimeSpan currentTime)
            {
                float elapsedMilliseconds = (float)(currentTime.TotalMilliseconds - startTime.TotalMilliseconds);
                // Once the elapsed time reaches the length, the volume is set to exactly
                // endVolume, the sound is stopped if that is zero or less, and false tells
                // ProcessFades to remove the fade.
                if (elapsedMilliseconds >= fadeLength)
                {
                    sound.instance.Volume = endVolume;
                    if (endVolume <= 0)
                    {
                        sound.Stop();
                    }
                    return false;
                }
                else
                {
                    // Linear interpolation; for example, start 1.0, end 0.0, length 2000 and
                    // elapsed 500 give 1.0 - 1.0 * 500 / 2000 = 0.75.
                    sound.instance.Volume = startVolume - ((startVolume - endVolume) * elapsedMilliseconds) / fadeLength;
                    return true;
                }
            }
        }

        /// <summary>
        /// Set once in the constructor from MediaPlayer.GameHasControl; it gates effect playback
        /// and StopSong.
        /// </summary>
        protected bool isMusicPossible;
        public float maxApplauseVolume;

        public ElviviaSoundEffectInstance jaildoor;

        public Song titleMusic;

        private ContentManager content;

        private static SoundManager soundManager;
        private List<Fade> fades;

        protected SoundManager(ContentManager content)
        {
            fades = new List<Fade>();

            this.content = content;
            // Captured at construction; later changes to GameHasControl are not read again here.
            isMusicPossible = MediaPlayer.GameHasControl;

            footStep = LoadSound("askel4a");
            footStep.instance.Volume = 0.7f;

            titleMusic = content.Load<Song>("menu");

            throwYell.Add(LoadSound("heitto1a"));
            throwYell.Add(LoadSound("heitto2a"));
            throwYell.Add(LoadSound("heitto3a"));
            throwYell.Add(LoadSound("heitto4a"));

            pim = LoadSound("pim");

            javelinLaunch = LoadSound("javelin_launch");
            javelinLanding = LoadSound("javelin_landing");

            javelinLaunch.instance.Volume = 0.5f;

            applause = LoadSound("applause1");
            // Applause and audience loop until StopSounds or a fade ending at zero volume stops
            // them.
            applause.instance.IsLooped = true;

            audience = LoadSound("audience");
            audience.instance.IsLooped = true;
            audience.instance.Pitch = 0f;
        }

        protected ElviviaSoundEffectInstance LoadSound(string name)
        {
            ElviviaSoundEffectInstance instance = new ElviviaSoundEffectInstance();
            // Each call creates a separate instance and registers it in sounds under the asset
            // name.
            instance.instance = content.Load<SoundEffect>(name).CreateInstance();
            instance.name = name;
            sounds.Add(instance);
            return instance;
        }

        /// <summary>
        /// The content argument is used only on the first call; later calls return the existing
        /// instance.
        /// </summary>
        public static SoundManager GetInstance(ContentManager content)
        {
            if (soundManager == null)
            {
                soundManager = new SoundManager(content);
            }
            return soundManager;
        }

        public static SoundManager GetInstance()
        {
            return soundManager;
        }
    }
}

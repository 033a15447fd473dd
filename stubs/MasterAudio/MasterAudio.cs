// Stand-in for Master Audio's MasterAudio (DarkTonic.MasterAudio): an audio device that plays nothing,
// records and prints what it is asked, and ends each sound after SoundLength seconds of the frame loop.
using System;
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public const float SoundLength = 1f;

        public static readonly List<string> PlayedSounds = new List<string>();
        public static readonly Dictionary<string, float> GroupVolumes = new Dictionary<string, float>();

        private static readonly List<global::DarkTonic.MasterAudio.SoundGroupVariation> playing = new List<global::DarkTonic.MasterAudio.SoundGroupVariation>();

        // Callers name the variation type both as SoundGroupVariation and as MasterAudio.SoundGroupVariation.
        public class SoundGroupVariation : global::DarkTonic.MasterAudio.SoundGroupVariation
        {
        }

        /// <summary>
        /// volumePercentage and pitch are ignored and nothing is heard, whereas Master Audio
        /// applies both to the variation it plays.
        /// </summary>
        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
        {
            PlayedSounds.Add(sType);
            Console.WriteLine("[MasterAudio] play " + sType + (variationName != null ? "/" + variationName : "") + (delaySoundTime > 0f ? " after " + delaySoundTime + "s" : ""));
            global::DarkTonic.MasterAudio.SoundGroupVariation variation = new global::DarkTonic.MasterAudio.SoundGroupVariation(sType, variationName);
            playing.Add(variation);
            AudioClock.After(delaySoundTime + SoundLength, () =>
            {
                if (playing.Remove(variation))
                    variation.Finish();
            });
            return new PlaySoundResult { SoundPlayed = delaySoundTime <= 0f, SoundScheduled = true, ActingVariation = variation };
        }

        public static void StopAllOfSound(string sType)
        {
            Console.WriteLine("[MasterAudio] stop " + sType);
            foreach (global::DarkTonic.MasterAudio.SoundGroupVariation variation in playing.ToArray())
            {
                if (variation.GroupName == sType)
                {
                    playing.Remove(variation);
                    variation.Finish();
                }
            }
        }

        public static void UnsubscribeFromAllVariations()
        {
            foreach (global::DarkTonic.MasterAudio.SoundGroupVariation variation in playing)
                variation.ClearSubscriptions();
        }

        public static void FadeSoundGroupToVolume(string sType, float newVolume, float fadeTime, Action completionCallback = null)
        {
            // The group volume changes at once and only the callback waits for fadeTime; Master
            // Audio fades the volume gradually over that time.
            GroupVolumes[sType] = newVolume;
            Console.WriteLine("[MasterAudio] fade " + sType + " to " + newVolume + " in " + fadeTime + "s");
            if (completionCallback != null)
                AudioClock.After(fadeTime, completionCallback);
        }

        /// <summary>
        /// Every variation reports SoundLength here, whereas Master Audio gives the length of the
        /// named variation's clip.
        /// </summary>
        public static float GetVariationLength(string sType, string variationName)
        {
            return SoundLength;
        }
    }

    // Runs actions after some seconds of the frame loop (at the earliest in the next frame).
    internal static class AudioClock
    {
        private static readonly List<KeyValuePair<float, Action>> pending = new List<KeyValuePair<float, Action>>();
        private static float now;
        private static bool hooked;

        public static void After(float seconds, Action action)
        {
            if (!hooked)
            {
                hooked = true;
                UnityEngine.Engine.Frame += Tick;
            }
            pending.Add(new KeyValuePair<float, Action>(now + Math.Max(seconds, 0f), action));
        }

        private static void Tick(float deltaTime)
        {
            now += deltaTime;
            List<KeyValuePair<float, Action>> due = pending.FindAll(p => p.Key <= now);
            pending.RemoveAll(p => p.Key <= now);
            foreach (KeyValuePair<float, Action> p in due)
                p.Value();
        }
    }
}

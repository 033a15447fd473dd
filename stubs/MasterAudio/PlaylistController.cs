// Stand-in for Master Audio's PlaylistController (DarkTonic.MasterAudio): a music player by name that
// records and prints its playlist and volume.
using System;
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public class PlaylistController
    {
        private static readonly Dictionary<string, PlaylistController> controllers = new Dictionary<string, PlaylistController>();

        public string ControllerName { get; private set; }
        public string CurrentPlaylist { get; private set; }
        public bool IsPlaying { get; private set; }
        public float Volume { get; private set; } = 1f;

        private PlaylistController(string name)
        {
            ControllerName = name;
        }

        /// <summary>
        /// An unknown name creates and registers a new controller here, while Master Audio gives
        /// null when no controller has that name.
        /// </summary>
        public static PlaylistController InstanceByName(string playlistControllerName)
        {
            PlaylistController controller;
            if (!controllers.TryGetValue(playlistControllerName, out controller))
            {
                controller = new PlaylistController(playlistControllerName);
                controllers.Add(playlistControllerName, controller);
            }
            return controller;
        }

        public void ChangePlaylist(string playlistName, bool playFirstClip = true)
        {
            CurrentPlaylist = playlistName;
            IsPlaying = playFirstClip;
            Console.WriteLine("[MasterAudio] " + ControllerName + " playlist " + playlistName);
        }

        public void StopPlaylist(bool onlyFadingClip = false)
        {
            IsPlaying = false;
            Console.WriteLine("[MasterAudio] " + ControllerName + " stop");
        }

        public void FadeToVolume(float targetVolume, float fadeTime, Action callback = null)
        {
            // The volume changes at once and is not faded; only the callback waits fadeTime.
            Volume = targetVolume;
            Console.WriteLine("[MasterAudio] " + ControllerName + " volume " + targetVolume + " in " + fadeTime + "s");
            if (callback != null)
                AudioClock.After(fadeTime, callback);
        }
    }
}

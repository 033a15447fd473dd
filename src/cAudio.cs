/*
 * Wraps MasterAudio. Background music goes through a named PlaylistController, and sound effects
 * go through sound groups, with optional fade and finish callbacks.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System;

public class cAudio : Singleton<cAudio>
{
    public void PlayBgm(string playlistController, string playlist)
    {
        PlaylistController controller = PlaylistController.InstanceByName("PlaylistController"); //use hardcoded playlistcontroller by default
        controller.ChangePlaylist(playlist, true);
    }

    public void StopBgm(string playlistController)
    {
        PlaylistController.InstanceByName(playlistController).StopPlaylist(false);
    }

    public void FadeBgmToVolume(string playlistController, float targetVolume, float duration, Action callback = null)
    {
        PlaylistController controller = PlaylistController.InstanceByName(playlistController);
        controller.FadeToVolume(targetVolume, duration, callback);
    }

    public void PlaySfx(string soundGroup, float startDelay = 0, string variation = null, SoundGroupVariation.SoundFinishedEventHandler callback = null)
        //Sfx can be play as individual clip (not need to create play object)
    {
        // Plays at full volume with default pitch after the given delay. A null variation leaves
        // the choice of variation to MasterAudio.
        PlaySoundResult result = MasterAudio.PlaySound(soundGroup, 1.0f, null, startDelay, variation);
        // The callback is attached only when MasterAudio returned a result and actually scheduled
        // the sound, so a failed play never calls it.
        if(callback != null && result != null && result.SoundScheduled){
           result.ActingVariation.SoundFinished += callback;
        } 
    }

    public void StopSfx(string soundGroup)
    {
        // Unsubscribing covers every variation, not only this group, so finish callbacks added
        // through PlaySfx for other groups are dropped too.
        MasterAudio.UnsubscribeFromAllVariations();
        MasterAudio.StopAllOfSound(soundGroup);
    }

    public void FadeSfxToVolume(string soundGroup, float targetVolume, float duration, Action callback = null)
    {
        MasterAudio.FadeSoundGroupToVolume(soundGroup, targetVolume, duration, callback);
    }

    public float GetSfxLength(string soundGroup, string variation)
    {
        // Returns the length that MasterAudio reports for that group and variation.
        return MasterAudio.GetVariationLength(soundGroup, variation);
    }
}

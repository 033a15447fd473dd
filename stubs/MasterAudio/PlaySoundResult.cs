// Stand-in for Master Audio's PlaySoundResult (DarkTonic.MasterAudio): what PlaySound did.
namespace DarkTonic.MasterAudio
{
    public class PlaySoundResult
    {
        public bool SoundPlayed { get; set; }
        public bool SoundScheduled { get; set; }
        public SoundGroupVariation ActingVariation { get; set; }
    }
}

// Stand-in for Master Audio's SoundGroupVariation (DarkTonic.MasterAudio): one playing sound and its finished event.
namespace DarkTonic.MasterAudio
{
    public class SoundGroupVariation
    {
        public delegate void SoundFinishedEventHandler();

        public event SoundFinishedEventHandler SoundFinished;

        public string GroupName { get; private set; }
        public string VariationName { get; private set; }

        protected SoundGroupVariation()
        {
        }

        internal SoundGroupVariation(string groupName, string variationName)
        {
            GroupName = groupName;
            VariationName = variationName;
        }

        internal void Finish()
        {
            SoundFinishedEventHandler finished = SoundFinished;
            SoundFinished = null;
            if (finished != null)
                finished();
        }

        internal void ClearSubscriptions()
        {
            SoundFinished = null;
        }
    }
}

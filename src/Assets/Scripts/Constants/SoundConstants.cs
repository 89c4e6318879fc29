namespace Assets.Scripts.Constants
{
    public static class SoundConstants
    {
        /// <summary>
        /// The white noise's volume while the child writes, 0 to 1.
        /// </summary>
        public const float WhiteNoiseVoice = 0.3f;
    }
}

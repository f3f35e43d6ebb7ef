namespace VELROLIN
{
    public class AISampleClock
    {
        /// <summary>
        /// Gets or sets the source of the Sample Clock。
        /// </summary>
        public AISampleClockSource Source { get; set; }

        /// <summary>
        /// Gets the external source setting.
        /// </summary>
        public AIExternalSampleClock External { get; set; }
        
        /// <summary>
        /// The default is the internal clock. The external settings object always exists, because
        /// ConfigClock reads it even when the clock is internal.
        /// </summary>
        internal AISampleClock()
        {
            Source = AISampleClockSource.Internal;
            External = new AIExternalSampleClock();
        }
    }

    public class AIExternalSampleClock
    {
        /// <summary>
        /// Gets or sets external sampel clock rate.
        /// </summary>
        public double ExpectedRate { get; set; }

        internal AIExternalSampleClock()
        {
            // When the source is External, this value replaces the task's sample rate at Start.
            ExpectedRate = 10000;
        }

    }

}

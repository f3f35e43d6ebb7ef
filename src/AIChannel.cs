namespace VELROLIN
{
    /// <summary>
    /// One input channel with its id and its voltage range. The range is sent to the device when
    /// the task starts.
    /// </summary>
    public sealed class AIChannel
    {
        /// <summary>
        /// Gets the channel ID.
        /// </summary>
        public int ChannelID { get; private set; }

        /// <summary>
        /// Gets or sets the lower bound of the input range of the channel.
        /// </summary>
        public double RangeLow { get; set; }

        /// <summary>
        /// Gets or sets the upper bound of the input range of the channel.
        /// </summary>
        public double RangeHigh { get; set; }

        /// <summary>
        /// Constructs an new channel instance with the specified properties.
        /// </summary>
        /// <param name="channelId"></param>
        /// <param name="rangeLow"></param>
        /// <param name="rangeHigh"></param>
        public AIChannel(int channelId, double rangeLow, double rangeHigh)
        {
            ChannelID = channelId;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
        }
    }
}

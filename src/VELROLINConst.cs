namespace VELROLIN
{
    #region AI
    /// <summary>
    /// 数字触发的采样边沿
    /// </summary>
    public enum AIDigitalTriggerEdge
    {
        /// <summary>
        /// 上升
        /// </summary>
        Rising = 0,
        /// <summary>
        /// 下降
        /// </summary>
        Falling = 1,
        /// <summary>
        /// 高电平
        /// </summary>
        HighLevel = 2,
        /// <summary>
        /// 低电平
        /// </summary>
        LowLevel = 3
    }


    /// <summary>
    /// 带宽设置
    /// </summary>
    public enum AIBandwidth
    {
        /// <summary>
        /// 39kHz
        /// </summary>
        _39KHz = 0,
        /// <summary>
        /// 15kHz
        /// </summary>
        _15KHz = 1,
        /// <summary>
        /// 80kHz
        /// </summary>
        _80KHz = 2
    }

    #endregion

}

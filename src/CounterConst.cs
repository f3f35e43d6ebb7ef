/*
 * Gives the driver's counter-type constants readable names, so a member cast to its underlying
 * value can be handed straight to the driver with no translation table.
 */
namespace VELROLIN
{
    /// <summary>
    /// The driver's counter types, as VELROLIN_CI_SetCounterType takes them.
    /// </summary>
    internal enum CounterConst
    {
        EdgeCounting = VELROLINImport.VELROLIN_CI_EdgeCount,
        Frequency = VELROLINImport.VELROLIN_CI_Measure_FrequencyOrPeriod,
        Pulse = VELROLINImport.VELROLIN_CI_Measure_PulseWidth,
        TwoPulse = VELROLINImport.VELROLIN_CI_Measure_EdgeSeparation,
        QuadratureX2 = VELROLINImport.VELROLIN_CI_EncoderX2,
        QuadratureX4 = VELROLINImport.VELROLIN_CI_EncoderX4
    }
}

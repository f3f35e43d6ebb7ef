using System;
using System.Runtime.InteropServices;    // adds support for interop

namespace VELROLIN
{
    /// <summary>
    /// Static import surface for the card's native driver. Every entry point returns an int status
    /// code and nothing here checks it, so callers must. All of them use the IntPtr handle produced
    /// by VELROLIN_Open or VELROLIN_OpenByName.
    /// </summary>
    class VELROLINImport
    {
        #region CAI
        /// <summary>
        /// Acquisition modes passed to VELROLIN_AI_SetMode. Single pairs with the ReadSinglePoint
        /// calls. Finite pairs with VELROLIN_AI_SetSamplesToAcquire.
        /// </summary>
        public const int VELROLIN_AI_Finite = 0;
        public const int VELROLIN_AI_Continuous = 1;
        public const int VELROLIN_AI_Single = 2;

        /// <summary>
        /// Values for VELROLIN_AI_SetBandwidth. The numbers are selector codes in the order shown,
        /// not ordered by bandwidth, so 2 is not between 0 and 1.
        /// </summary>
        public const int VELROLIN_AI_BandWidth_39K = 0;
        public const int VELROLIN_AI_BandWidth_15K = 1;
        public const int VELROLIN_AI_BandWidth_80K = 2;

        /// <summary>
        /// Start-trigger types for the analog input and output SetStartTriggerType calls. Soft is 2
        /// here, but the counter set below uses 3 for soft, so the two sets must not be mixed.
        /// </summary>
        public const int VELROLIN_Immediate = 0;
        public const int VELROLIN_Digital = 1;
        public const int VELROLIN_Soft = 2;
        #endregion

        #region CAO
        /// <summary>
        /// Generation modes for VELROLIN_AO_SetMode. That call takes a uint, and these non-negative
        /// int constants convert to it implicitly.
        /// </summary>
        public const int VELROLIN_AO_Finite = 0;
        public const int VELROLIN_AO_ContinuousWrapping = 1;
        public const int VELROLIN_AO_ContinuousNoWrapping = 2;
        public const int VELROLIN_AO_Single = 3;

        /// <summary>
        /// Output-complete states for the AO and DO SetOutputCompleteState calls.
        /// </summary>
        public const int VELROLIN_Zero = 0;
        public const int VELROLIN_Hold = 1;
        #endregion

        /// <summary>
        /// Clock sources for the SetSampleClock calls.
        /// </summary>
        public const int USB1601_InternalClock = 0;
        public const int USB1601_ExternalClock = 1;
        /// <summary>
        /// These share values with VELROLIN_LowLevel and VELROLIN_HighLevel below, so either pair
        /// passes the same number.
        /// </summary>
        public const int VELROLIN_CO_LowLevel = 0;
        public const int VELROLIN_CO_HighLevel = 1;

        /// <summary>
        /// Time base selector for VELROLIN_CO_SetTimeBase. It is the only time base constant
        /// defined here.
        /// </summary>
        public const int VELROLIN_TimeBase_100M = 0;

        #region CI
        /// <summary>
        /// Counter-input measurement types for VELROLIN_CI_SetCounterType.
        /// </summary>
        public const int VELROLIN_CI_EdgeCount = 0;
        public const int VELROLIN_CI_Measure_FrequencyOrPeriod = 1;
        public const int VELROLIN_CI_Measure_PulseWidth = 2;
        public const int VELROLIN_CI_Measure_EdgeSeparation = 3;
        public const int VELROLIN_CI_EncoderX2 = 4;
        public const int VELROLIN_CI_EncoderX4 = 5;

        /// <summary>
        /// Count directions for the countDirection argument of VELROLIN_CI_SetCounterParamet.
        /// </summary>
        public const int VELROLIN_CI_Count_Up = 0;
        public const int VELROLIN_CI_Count_Down = 1;
        public const int VELROLIN_CI_Count_External = 2;

        public const int VELROLIN_LowLevel = 0;
        public const int VELROLIN_HighLevel = 1;
        #endregion

        /// <summary>
        /// Start-trigger types for the counter channels. Soft is 3 and the values are not
        /// contiguous, unlike the analog set, where Soft is 2.
        /// </summary>
        public const int VELROLIN_CIO_Immediately = 0;
        public const int VELROLIN_CIO_Soft = 3;
        public const int VELROLIN_CIO_Digital = 1;

        /// <summary>
        /// Every import below names this constant, so the native library file name only has to
        /// change here. The DLL is resolved at the first call, not at load, so a missing file
        /// surfaces as DllNotFoundException on that call.
        /// </summary>
        public const string ZALBERIO_DLL_FILE_NAME = "VELROLINCore.dll";

        /// <summary>
        /// All imports declare Cdecl. If the native export used another convention, the stack would
        /// be left unbalanced after each call. The handle is passed by ref so the driver can write
        /// the opened device into it. The caller owns that handle until VELROLIN_Close.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_Open(ref IntPtr hDevice);

        /// <summary>
        /// The card name is marshaled as a null-terminated ANSI string, so characters outside the
        /// system code page do not survive.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_OpenByName([MarshalAs(UnmanagedType.LPStr)][In] string cardName, ref IntPtr hDevice);

        /// <summary>
        /// Releases the handle. After this call the handle value must not be passed to any other
        /// import.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_Close(IntPtr hDevice);

        #region CAI
        // Configures virtual channel and range settings in the software for the device.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_EnableChannel(IntPtr hDevice, uint channelCount, byte[] channels, double[] lowRegion, double[] highRegion);

        // Selects the mode for an acquisition.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_SetMode(IntPtr hDevice, int mode);

        //Sets the sampling rate.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_SetSampleRate(IntPtr hDevice, double sampleRate, ref double actualSampleRate);

        // Sets the number of samples that the task acquires for each channel for finite acquisitions.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_SetSamplesToAcquire(IntPtr hDevice, uint sampleToAcquire);

        /// <summary>
        /// Sets the clock source, using USB1601_InternalClock or USB1601_ExternalClock.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_SetSampleClock(IntPtr hDevice, int sampleClockSource, double expectedRate);

        /// <summary>
        /// Starts acquisition with the mode, rate, channels and trigger configured earlier.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_Start(IntPtr hDevice);

        // Reads one or multiple floating-point numbers from data buffer, and the numbers are equal the number of channels enabled.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_ReadData(IntPtr hDevice, [In, Out] double[] dataBuffer, uint dataLength, int timeOut, ref uint actualReadLength);

        /// <summary>
        /// Overload for caller-owned unmanaged or pinned memory. The block must hold at least
        /// dataLength elements of the same type as the double[] overload. The native side writes
        /// into it, so it must stay valid until the call returns.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_ReadData(IntPtr hDevice, [In, Out] IntPtr dataBuffer, uint dataLength, int timeOut, ref uint actualReadLength);

        /// <summary>
        /// Stops acquisition started with VELROLIN_AI_Start.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_Stop(IntPtr hDevice);

        // Sets the type of the start trigger.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_SetStartTriggerType(IntPtr hDevice, int triggerType);

        /// <summary>
        /// The trigger edge is given first and the source second. The counter versions below take
        /// source first and edge second.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_SetDigitalStartTrigger(IntPtr hDevice, int triggerEdge, int triggerSrc);

        /// <summary>
        /// Exports the trigger signal to the given destination.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_ExportTriggerSignal(IntPtr hDevice, int des);

        /// <summary>
        /// The enable flag is a byte, so zero means off and any other value means on.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_ExportSampleClock(IntPtr hDevice, byte enable);

        /// <summary>
        /// Fires the start trigger when the soft trigger type is selected.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_SendSoftTrigger(IntPtr hDevice);

        /// <summary>
        /// Raw variant filling signed 16-bit samples instead of scaled doubles. The array must hold
        /// at least samplesToRead elements.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_ReadRawData(IntPtr hDevice, [In, Out] Int16[] dataBuffer, uint samplesToRead, int timeOut, ref uint actualReadSamples);

        // Sets the input bandwidth of the device.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_SetBandwidth(IntPtr hDevice, int bandWidth);

        /// <summary>
        /// Pointer overload of the raw read. The memory must hold samplesToRead Int16 values and
        /// stay fixed for the whole call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_ReadRawData(IntPtr hDevice, IntPtr dataBuffer, uint samplesToRead, int timeOut, ref uint actualReadSamples);

        /// <summary>
        /// The flag is marshaled as a 4-byte Win32 BOOL, matching the native int-sized flag. The
        /// counts come back through ref, so the initial values passed in do not matter.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_CheckBufferStatus(IntPtr hDevice, ref uint avaliableSamples, ref ulong transferedSamples, [MarshalAs(UnmanagedType.Bool)] ref bool overrun);

        // Reads a single floating-point value for each enabled channel.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_ReadSinglePoint(IntPtr hDevice, [In, Out] double[] dataBuffer, int channelCount);

        // Reads raw single signed 16-bit point from device.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_ReadRawSinglePoint(IntPtr hDevice, [In, Out] Int16[] dataBuffer, int channelCount);

        // Disables the device calibrations in the software.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AI_DisableCalibration(IntPtr hDevice, byte disableCal);
        #endregion

        #region CAO
        /// <summary>
        /// A nonzero byte disables calibration for analog output.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_DisableCalibration(IntPtr hDevice, byte disableCal);

        // Checks the number of samples that can be written before host buffer overrun.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_CheckBufferStatus(IntPtr hDevice, out uint avaliableSamples, out ulong transferedSamples, out bool overrun);

        /// <summary>
        /// Pointer overloads of the analog-output write. The caller keeps the block alive and
        /// unmoved for the duration of the call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_WriteData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualWriteLength);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_WriteData(IntPtr hDevice, [In, Out] double[] dataBuffer, uint dataLength, int timeOut, out uint actualWriteLength);

        /// <summary>
        /// Raw 16-bit variant of the analog-output write.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_WriteRawData(IntPtr hDevice, [In, Out] Int16[] dataBuffer, uint dataLength, int timeOut, out uint actualWriteLength);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_WriteRawData(IntPtr hDevice, [In, Out] IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualWriteLength);

        /// <summary>
        /// Writes a single value to the given channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_WriteSinglePoint(IntPtr hDevice, [In, Out] double[] writeValue, int channel);

        /// <summary>
        /// Raw 16-bit single-point write to the given channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_WriteRawSinglePoint(IntPtr hDevice, [In, Out] Int16[] writeValue, int channel);

        /// <summary>
        /// Done comes back as a byte, not a bool, so test it against zero.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_WaitUntilDone(IntPtr hDevice, out byte done, int timeOut);

        /// <summary>
        /// Takes VELROLIN_Zero or VELROLIN_Hold.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_SetOutputCompleteState(IntPtr hDevice, int state);
        
        /// <summary>
        /// Starts generation with the mode, rate, channels and trigger configured earlier.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_Start(IntPtr hDevice);

        /// <summary>
        /// Takes the analog start-trigger types VELROLIN_Immediate, VELROLIN_Digital or
        /// VELROLIN_Soft, not the counter CIO values.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_SetStartTriggerType(IntPtr hDevice, int triggerType);

        /// <summary>
        /// The enable flag is a byte, so zero means off and any other value means on.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_ExportSampleClock(IntPtr hDevice, byte enable);

        /// <summary>
        /// The trigger edge is given first and the source second.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_SetDigitalStartTrigger(IntPtr hDevice, int triggerEdge, int triggerSrc);

        /// <summary>
        /// Exports the trigger signal to the given destination.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_ExportTriggerSignal(IntPtr hDevice, int des);

        /// <summary>
        /// Fires the start trigger when the soft trigger type is selected.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_SendSoftTrigger(IntPtr hDevice);

        /// <summary>
        /// Stops generation started with VELROLIN_AO_Start.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_Stop(IntPtr hDevice);

        // Configures virtual channel and range settings in the software for the device.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_EnableChannel(IntPtr hDevice, uint channelCount, char[] channels);

        // Configures source for sample clocks.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_SetSampleClock(IntPtr hDevice, int clockSource, double expectedRate);

        // Sets the update rate.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_SetUpdateRate(IntPtr hDevice, double updateRate, out double actualUpdateRate);

        // Selects the mode for a generation.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_SetMode(IntPtr hDevice, uint mode);

        // Sets the number of samples that the task updates for each channel for finite generations.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_AO_SetSamplesToUpdate(IntPtr hDevice, uint sampleToUpdate);
        #endregion

        #region CI
        /// <summary>
        /// The initial count is signed, and the direction takes the VELROLIN_CI_Count values.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SetCounterParamet(IntPtr hDevice, uint channel, int initCount, int countDirection);

        /// <summary>
        /// The type takes the VELROLIN_CI values for edge counting, measurement or encoder modes.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SetCounterType(IntPtr hDevice, uint channel, int type);

        /// <summary>
        /// The enable flag is a byte, so zero means off and any other value means on.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SetZReloadEnabled(IntPtr hDevice, uint channel, byte ZReloadEnabled);

        /// <summary>
        /// Sets how the counter value is returned on the given channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SetValueReturnMode(IntPtr hDevice, uint channel, int Mode);

        /// <summary>
        /// The idle state takes VELROLIN_LowLevel or VELROLIN_HighLevel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SetEdgeCountEvent(IntPtr hDevice, uint channel, int idleState, uint threshold);

        /// <summary>
        /// Enables the pause trigger. The active level takes VELROLIN_LowLevel or
        /// VELROLIN_HighLevel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SetPauseTriggerLevel(IntPtr hDevice, uint channel, byte enable, int pauseTriggerActiveLevel);

        /// <summary>
        /// The count is returned unsigned.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_ReadSingleCountValue(IntPtr hDevice, uint channel, out uint countValue);

        /// <summary>
        /// Two values come back from one measurement. The call waits up to timeOut for them.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_ReadSingleMeasureValue(IntPtr hDevice, uint channel, out double measureValue1, out double measureValue2, int timeOut);

        /// <summary>
        /// Each counter channel is started and stopped on its own.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_Start(IntPtr hDevice,uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_Stop(IntPtr hDevice,uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);

        /// <summary>
        /// The trigger source is given first and the edge second, the reverse of the analog
        /// versions.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CI_SendSoftTrigger(IntPtr hDevice, uint channel);
        #endregion

        #region CO
        /// <summary>
        /// The idle state takes VELROLIN_CO_LowLevel or VELROLIN_CO_HighLevel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_SetCounterParamet(IntPtr hDevice, uint channel, int pulseCount, int IdleState);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_SetPauseTriggerLevel(IntPtr hDevice, uint channel, byte enable, int pauseTriggerActiveLevel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_SetPauseTriggerOutState(IntPtr hDevice, uint channel, int pauseTriggerOutState);

        /// <summary>
        /// The output shape is given as separate high and low durations in ticks of the time base
        /// chosen by VELROLIN_CO_SetTimeBase.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_SetFrequency(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_Start(IntPtr hDevice,uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_Stop(IntPtr hDevice,uint channel);

        /// <summary>
        /// Overrun comes back as a byte, not a bool, so test it against zero.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_CheckCounterStatus(IntPtr hDevice, uint channel, out uint pulseTransfered, out byte overrun);
        
        /// <summary>
        /// Done comes back as a byte, so test it against zero.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_WaitUntilDone(IntPtr hDevice, uint channel, out byte done, int timeOut);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);

        /// <summary>
        /// The time base frequency actually used is returned through the last argument.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_SetTimeBase(IntPtr hDevice, uint channel, int timeBase, int externalTerminal, double externalTimebaseFre, out double actualTimebaseFre);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_CO_SendSoftTrigger(IntPtr hDevice, uint channel);
        #endregion

        #region DI
        /// <summary>
        /// Registers the listed ports for digital input. portNum is the number of entries to use
        /// from the port array.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DI_AddLines(IntPtr hDevice, [In] byte[] port, uint portNum);

        // Reads a single boolean value from a digital input port.
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DI_ReadSinglePoint(IntPtr hDevice, [In, Out] byte[] readValue, int portID);
        
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DI_Start(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DI_Stop(IntPtr hDevice);
        #endregion

        #region DO
        /// <summary>
        /// Registers the listed ports for digital output. portNum is the number of entries to use
        /// from the port array.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DO_AddLines(IntPtr hDevice, [In] byte[] port, uint portNum);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DO_WriteSinglePoint(IntPtr hDevice, [In, Out] byte[] writeValues, int portID);

        /// <summary>
        /// Writes a whole port from one byte instead of an array.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DO_WriteSinglePortPoint(IntPtr hDevice, byte dataBuffer, int port);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DO_Start(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DO_Stop(IntPtr hDevice);

        /// <summary>
        /// Sets the state the digital outputs take when output completes.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_DO_SetOutputCompleteState(IntPtr hDevice, int state);
        #endregion

        /// <summary>
        /// The buffer is filled by the driver and must hold at least length bytes. That is 10 when
        /// the default length is used.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int VELROLIN_GetDeviceSerialNumber(IntPtr hDevice, Byte[] serialNumber, int length = 10);
    }
}

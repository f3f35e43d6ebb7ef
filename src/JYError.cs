/*
 * Maps each driver failure to a negative integer code and back to text. Zero means success. The
 * failures fall in blocks that start at a base offset of -10000, -10100, -10200, -10300, -10400,
 * -10500 or -10600 and count downward from it. Each code is a public static readonly int carrying
 * a Description attribute. GetErrorCodeName and GetErrorCodeMessage both call
 * GetFieldInfoByErrorCode, which scans the class's public static fields by reflection and matches
 * on value. The field table is therefore the only registry: a new field with a fresh value becomes
 * resolvable with no other change.
 */
using System;



namespace VELROLIN
{
    /// <summary>
    /// 错误码集合类
    /// </summary>
    internal class JYError
    {
        /// <summary>
        /// Zero is the only non-negative value in the table, so a sign test separates success from
        /// every listed failure. GetErrorCodeName(0) returns the identifier exactly as spelled,
        /// "Sucess".
        /// </summary>
        [System.ComponentModel.Description("Sucess")]
        public static readonly int Sucess = 0;
        /// <summary>
        /// Base of the general device block. It is itself a public static int, so the reflection
        /// lookup resolves -10000 to the name ErrorCodeOffset even though no failure uses that
        /// value. It must stay above every field that subtracts from it: static initializers run in
        /// textual order, and a field read before its own initializer has run holds 0, which would
        /// turn -10001 into -1.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset")]
        public static readonly int ErrorCodeOffset = -10000;
        /// <summary>
        /// Codes are base minus a step number: -10000 - 1 = -10001. The general block runs
        /// contiguously from -10001 down to -10028.
        /// </summary>
        [System.ComponentModel.Description("Error_OpenDeviceFailed")]
        public static readonly int Error_OpenDeviceFailed = ErrorCodeOffset - 1;
        /// <summary>
        /// -10000 - 2 = -10002. Each step appears once per block, which keeps every value in the
        /// class distinct.
        /// </summary>
        [System.ComponentModel.Description("Error_CloseDeviceFailed")]
        public static readonly int Error_CloseDeviceFailed = ErrorCodeOffset - 2;
        /// <summary>
        /// -10003.
        /// </summary>
        [System.ComponentModel.Description("Error_ResetDeviceFailed")]
        public static readonly int Error_ResetDeviceFailed = ErrorCodeOffset - 3;
        /// <summary>
        /// -10004. Identifiers such as "Inital" are what GetErrorCodeName returns verbatim, so
        /// renaming a field changes the text callers receive.
        /// </summary>
        [System.ComponentModel.Description("Error_InitalDeviceFailed")]
        public static readonly int Error_InitalDeviceFailed = ErrorCodeOffset - 4;
        [System.ComponentModel.Description("Error_ActiveDeviceFailed")]
        public static readonly int Error_ActiveDeviceFailed = ErrorCodeOffset - 5;
        /// <summary>
        /// -10006. Slot, number, name and handle validation failures (-10006 to -10009) are
        /// separate codes, so a caller can tell which identifying input was rejected.
        /// </summary>
        [System.ComponentModel.Description("Error_DeviceSlotNumberInvalid")]
        public static readonly int Error_DeviceSlotNumberInvalid = ErrorCodeOffset - 6;
        [System.ComponentModel.Description("Error_DeviceNumberInvalid")]
        public static readonly int Error_DeviceNumberInvalid = ErrorCodeOffset - 7;
        [System.ComponentModel.Description("Error_DeviceNameInvalid")]
        public static readonly int Error_DeviceNameInvalid = ErrorCodeOffset - 8;
        /// <summary>
        /// -10009.
        /// </summary>
        [System.ComponentModel.Description("Error_DeviceHandleInvalid")]
        public static readonly int Error_DeviceHandleInvalid = ErrorCodeOffset - 9;
        /// <summary>
        /// The EEPROM codes run from -10010 (init) through -10011 (read) to -10012 (write).
        /// </summary>
        [System.ComponentModel.Description("Error_InitalEEPROMFailed")]
        public static readonly int Error_InitalEEPROMFailed = ErrorCodeOffset - 10;
        [System.ComponentModel.Description("Error_ReadEEPROMFailed")]
        public static readonly int Error_ReadEEPROMFailed = ErrorCodeOffset - 11;
        [System.ComponentModel.Description("Error_WriteEEPROMFailed")]
        public static readonly int Error_WriteEEPROMFailed = ErrorCodeOffset - 12;
        /// <summary>
        /// -10013. This is the general-block time base code; the AI, AO, DI, DO and CIO blocks each
        /// define their own with a different value, e.g. -10111 for AI.
        /// </summary>
        [System.ComponentModel.Description("Error_TimeBaseSourceInvalid")]
        public static readonly int Error_TimeBaseSourceInvalid = ErrorCodeOffset - 13;
        /// <summary>
        /// The clock and PLL codes run from -10014 to -10018.
        /// </summary>
        [System.ComponentModel.Description("Error_CLKMuxSelectFailed")]
        public static readonly int Error_CLKMuxSelectFailed = ErrorCodeOffset - 14;
        [System.ComponentModel.Description("Error_PLLSetFailed")]
        public static readonly int Error_PLLSetFailed = ErrorCodeOffset - 15;
        [System.ComponentModel.Description("Error_PLLLockFailed")]
        public static readonly int Error_PLLLockFailed = ErrorCodeOffset - 16;
        [System.ComponentModel.Description("Error_PLLCrashed")]
        public static readonly int Error_PLLCrashed = ErrorCodeOffset - 17;
        [System.ComponentModel.Description("Error_PLLOutputFreqOutOfRange")]
        public static readonly int Error_PLLOutputFreqOutOfRange = ErrorCodeOffset - 18;
        /// <summary>
        /// -10019 for a get-attribute failure, then -10020 for a set-attribute failure.
        /// </summary>
        [System.ComponentModel.Description("Error_GetDeviceAttributeFailed")]
        public static readonly int Error_GetDeviceAttributeFailed = ErrorCodeOffset - 19;
        [System.ComponentModel.Description("Error_SetDeviceAttributeFailed")]
        public static readonly int Error_SetDeviceAttributeFailed = ErrorCodeOffset - 20;
        /// <summary>
        /// -10021.
        /// </summary>
        [System.ComponentModel.Description("Error_GetDeviceCalibrationDataFailed")]
        public static readonly int Error_GetDeviceCalibrationDataFailed = ErrorCodeOffset - 21;
        /// <summary>
        /// -10022.
        /// </summary>
        [System.ComponentModel.Description("Error_MallocMemoryFailed")]
        public static readonly int Error_MallocMemoryFailed = ErrorCodeOffset - 22;
        /// <summary>
        /// -10023. Unsupported operations get this general code rather than a module-specific one.
        /// </summary>
        [System.ComponentModel.Description("Error_UnSupportOperation")]
        public static readonly int Error_UnSupportOperation = ErrorCodeOffset - 23;
        [System.ComponentModel.Description("Error_ReleaseDeviceResourceFailed")]
        public static readonly int Error_ReleaseDeviceResourceFailed = ErrorCodeOffset - 24;
        /// <summary>
        /// -10025. This is the general parameter-validation code; the module blocks carry their own
        /// narrower ones.
        /// </summary>
        [System.ComponentModel.Description("Error_ParamInvalid")]
        public static readonly int Error_ParamInvalid = ErrorCodeOffset - 25;
        [System.ComponentModel.Description("Error_DevicePropertyInvalid")]
        public static readonly int Error_DevicePropertyInvalid = ErrorCodeOffset - 26;
        /// <summary>
        /// -10027. Here the Description is a full sentence rather than the field name, so
        /// GetErrorCodeMessage(-10027) returns that sentence while GetErrorCodeName(-10027) returns
        /// "Error_FirmwareVersionNotMatch".
        /// </summary>
        [System.ComponentModel.Description("Firmware Version Not Match with Driver,Please open JYDM to Update")]
        public static readonly int Error_FirmwareVersionNotMatch = ErrorCodeOffset - 27;
        /// <summary>
        /// -10028, the last general code. New general codes may use steps 29 to 99; step 100 would
        /// give -10100, which is the AI base, and the reflection lookup would then match two
        /// fields.
        /// </summary>
        [System.ComponentModel.Description("Error_NewFirmwareWriteToFlashFailed")]
        public static readonly int Error_NewFirmwareWriteToFlashFailed = ErrorCodeOffset - 28;


        /// <summary>
        /// AI base, exactly 100 below the general base. Any code in -10101 to -10199 belongs here:
        /// for -10134, (10134 - 10000) / 100 = 1 selects this block. Like every base, it is itself
        /// resolvable by value through the lookup.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_AI")]
        public static readonly int ErrorCodeOffset_AI = -10100;
        /// <summary>
        /// -10100 - 1 = -10101, the first AI code.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_ChannelNumberInvalid")]
        public static readonly int Error_AI_ChannelNumberInvalid = ErrorCodeOffset_AI - 1;
        /// <summary>
        /// -10102 for an invalid count and -10103 for a count over range; the two are kept apart.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_ChannelCountInvalid")]
        public static readonly int Error_AI_ChannelCountInvalid = ErrorCodeOffset_AI - 2;
        [System.ComponentModel.Description("Error_AI_ChannelCountOverRang")]
        public static readonly int Error_AI_ChannelCountOverRang = ErrorCodeOffset_AI - 3;
        /// <summary>
        /// -10104.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_ChannelIndexOverRange")]
        public static readonly int Error_AI_ChannelIndexOverRange = ErrorCodeOffset_AI - 4;
        /// <summary>
        /// The voltage, current and resistance range codes are -10105, -10106 and -10107.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_VoltageRangInvalid")]
        public static readonly int Error_AI_VoltageRangInvalid = ErrorCodeOffset_AI - 5;
        [System.ComponentModel.Description("Error_AI_CurrentRangeInvalid")]
        public static readonly int Error_AI_CurrentRangeInvalid = ErrorCodeOffset_AI - 6;
        [System.ComponentModel.Description("Error_AI_ResistanceRangeInvalid")]
        public static readonly int Error_AI_ResistanceRangeInvalid = ErrorCodeOffset_AI - 7;
        /// <summary>
        /// -10108.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_RTDTopologyTypeInvalid")]
        public static readonly int Error_AI_RTDTopologyTypeInvalid = ErrorCodeOffset_AI - 8;
        [System.ComponentModel.Description("Error_AI_TerminalInvalid")]
        public static readonly int Error_AI_TerminalInvalid = ErrorCodeOffset_AI - 9;
        [System.ComponentModel.Description("Error_AI_CoupingInvalid")]
        public static readonly int Error_AI_CoupingInvalid = ErrorCodeOffset_AI - 10;
        /// <summary>
        /// -10111.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_TimeBaseSourceInvalid")]
        public static readonly int Error_AI_TimeBaseSourceInvalid = ErrorCodeOffset_AI - 11;
        [System.ComponentModel.Description("Error_AI_SampleClockSourceInvalid")]
        public static readonly int Error_AI_SampleClockSourceInvalid = ErrorCodeOffset_AI - 12;
        /// <summary>
        /// -10113. The sample-rate and convert-rate codes (-10113 and -10115) are distinct from
        /// their clock-source codes (-10112 and -10114).
        /// </summary>
        [System.ComponentModel.Description("Error_AI_SampleRateInvalid")]
        public static readonly int Error_AI_SampleRateInvalid = ErrorCodeOffset_AI - 13;
        [System.ComponentModel.Description("Error_AI_ConvertClockSourceInvalid")]
        public static readonly int Error_AI_ConvertClockSourceInvalid = ErrorCodeOffset_AI - 14;
        [System.ComponentModel.Description("Error_AI_ConvertRateInvalid")]
        public static readonly int Error_AI_ConvertRateInvalid = ErrorCodeOffset_AI - 15;
        /// <summary>
        /// -10116.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_UnSupportSampleMode")]
        public static readonly int Error_AI_UnSupportSampleMode = ErrorCodeOffset_AI - 16;
        /// <summary>
        /// -10117 for invalid and -10118 for over range, on the samples-to-acquire setting.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_SamplesToAcquireInvalid")]
        public static readonly int Error_AI_SamplesToAcquireInvalid = ErrorCodeOffset_AI - 17;
        [System.ComponentModel.Description("Error_AI_SamplesToAcquireOverRange")]
        public static readonly int Error_AI_SamplesToAcquireOverRange = ErrorCodeOffset_AI - 18;
        /// <summary>
        /// -10119. This one concerns how samples-to-acquire relates to pre-trigger samples,
        /// separately from the pre-trigger value check at -10121.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_AI_SamplesToAcquireNotLessPreTriggerSamples = ErrorCodeOffset_AI - 19;
        /// <summary>
        /// -10120.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_AI_SampleModeAndTriggerModeNotMatch = ErrorCodeOffset_AI - 20;
        [System.ComponentModel.Description("Error_AI_PreTriggerSamplesInvalid")]
        public static readonly int Error_AI_PreTriggerSamplesInvalid = ErrorCodeOffset_AI - 21;
        /// <summary>
        /// -10122.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_ReTriggerCountInvalid")]
        public static readonly int Error_AI_ReTriggerCountInvalid = ErrorCodeOffset_AI - 22;
        [System.ComponentModel.Description("Error_AI_TriggerDelayInvalid")]
        public static readonly int Error_AI_TriggerDelayInvalid = ErrorCodeOffset_AI - 23;
        /// <summary>
        /// The trigger type, mode and source codes span -10124 to -10127.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_TriggerTypeInvalid")]
        public static readonly int Error_AI_TriggerTypeInvalid = ErrorCodeOffset_AI - 24;
        [System.ComponentModel.Description("Error_AI_TriggerModeInvalid")]
        public static readonly int Error_AI_TriggerModeInvalid = ErrorCodeOffset_AI - 25;
        [System.ComponentModel.Description("Error_AI_DigitalTriggerSourceInvalid")]
        public static readonly int Error_AI_DigitalTriggerSourceInvalid = ErrorCodeOffset_AI - 26;
        [System.ComponentModel.Description("Error_AI_AnalogTriggerSourceInvalid")]
        public static readonly int Error_AI_AnalogTriggerSourceInvalid = ErrorCodeOffset_AI - 27;
        /// <summary>
        /// -10128, the threshold validity code; the over-range threshold check has its own value,
        /// -10139.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_AnalogTriggerThresholdInvalid")]
        public static readonly int Error_AI_AnalogTriggerThresholdInvalid = ErrorCodeOffset_AI - 28;
        /// <summary>
        /// -10129.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_BufferSizeInvalid")]
        public static readonly int Error_AI_BufferSizeInvalid = ErrorCodeOffset_AI - 29;
        [System.ComponentModel.Description("Error_AI_DiagnoseFailed")]
        public static readonly int Error_AI_DiagnoseFailed = ErrorCodeOffset_AI - 30;
        /// <summary>
        /// -10131.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_TLastNotAligned")]
        public static readonly int Error_AI_TLastNotAligned = ErrorCodeOffset_AI - 31;
        [System.ComponentModel.Description("Error_AI_TriggerStateNotMatch")]
        public static readonly int Error_AI_TriggerStateNotMatch = ErrorCodeOffset_AI - 32;
        /// <summary>
        /// -10133, reported for an operation on an acquisition that has not been started.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_NotStart")]
        public static readonly int Error_AI_NotStart = ErrorCodeOffset_AI - 33;
        /// <summary>
        /// -10134 for a read timeout, distinct from the general AI timeout at -10138, so the two
        /// timeout cases remain separable by value.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_ReadDataTimeOut")]
        public static readonly int Error_AI_ReadDataTimeOut = ErrorCodeOffset_AI - 34;
        /// <summary>
        /// -10135 for a null buffer pointer and -10136 for a null data address.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_BufferPointerIsNull")]
        public static readonly int Error_AI_BufferPointerIsNull = ErrorCodeOffset_AI - 35;
        [System.ComponentModel.Description("Error_AI_DataAddressIsNull")]
        public static readonly int Error_AI_DataAddressIsNull = ErrorCodeOffset_AI - 36;
        /// <summary>
        /// -10137.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_BufferOverflow")]
        public static readonly int Error_AI_BufferOverflow = ErrorCodeOffset_AI - 37;
        [System.ComponentModel.Description("Error_AI_TimeOut")]
        public static readonly int Error_AI_TimeOut = ErrorCodeOffset_AI - 38;
        /// <summary>
        /// -10139.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_AnalogTriggerThresholdOverRange")]
        public static readonly int Error_AI_AnalogTriggerThresholdOverRange = ErrorCodeOffset_AI - 39;
        [System.ComponentModel.Description("Error_AI_AnalogTriggerNoSupportStartTriggerMode")]
        public static readonly int Error_AI_AnalogTriggerNoSupportStartTriggerMode = ErrorCodeOffset_AI - 40;
        /// <summary>
        /// -10141.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_PreTriggerSamplesMustBeGreaterThanZero")]
        public static readonly int Error_AI_PreTriggerSamplesMustBeGreaterThanZero = ErrorCodeOffset_AI - 41;
        /// <summary>
        /// -10142. As with -10027, the Description is a sentence, so the message and the name
        /// differ for this code.
        /// </summary>
        [System.ComponentModel.Description("DSMode is enabled, set the SampleRate to an integer multiple of the power frequency")]
        public static readonly int Error_AI_DSModeSampleRateInvalid = ErrorCodeOffset_AI - 42;
        /// <summary>
        /// -10143.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_ExternalSampleRateOverRange")]
        public static readonly int Error_AI_ExternalSampleRateOverRange = ErrorCodeOffset_AI - 43;
        /// <summary>
        /// The pin-in-use codes for sample clock and trigger, input and output, are -10144 to
        /// -10147.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_SampleClkInputPinInUse")]
        public static readonly int Error_AI_SampleClkInputPinInUse = ErrorCodeOffset_AI - 44;
        [System.ComponentModel.Description("Error_AI_SampleClkOutputPinInUse")]
        public static readonly int Error_AI_SampleClkOutputPinInUse = ErrorCodeOffset_AI - 45;
        [System.ComponentModel.Description("Error_AI_TriggerInputPinInUse")]
        public static readonly int Error_AI_TriggerInputPinInUse = ErrorCodeOffset_AI - 46;
        [System.ComponentModel.Description("Error_AI_TriggerOutputPinInUse")]
        public static readonly int Error_AI_TriggerOutputPinInUse = ErrorCodeOffset_AI - 47;
        /// <summary>
        /// -10148.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_CalibrationCoefGainInvalid")]
        public static readonly int Error_AI_CalibrationCoefGainInvalid = ErrorCodeOffset_AI - 48;
        /// <summary>
        /// -10149. The Description text differs from the field name, so GetErrorCodeName(-10149)
        /// returns "Error_AI_CalibrationOffsetGainInvalid" and GetErrorCodeMessage(-10149) returns
        /// "Error_AI_CalibrationCoefOffsetInvalid".
        /// </summary>
        [System.ComponentModel.Description("Error_AI_CalibrationCoefOffsetInvalid")]
        public static readonly int Error_AI_CalibrationOffsetGainInvalid = ErrorCodeOffset_AI - 49;
        /// <summary>
        /// -10150. In this block the Inter_ codes follow step 49 directly, so AI values are
        /// contiguous from -10101 to -10157.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_Inter_ADCInitFailed")]
        public static readonly int Error_AI_Inter_ADCInitFailed = ErrorCodeOffset_AI - 50;
        [System.ComponentModel.Description("Error_AI_Inter_ADCSetChannelFailed")]
        public static readonly int Error_AI_Inter_ADCSetChannelFailed = ErrorCodeOffset_AI - 51;
        [System.ComponentModel.Description("Error_AI_Inter_ADCSetSampleRateFailed")]
        public static readonly int Error_AI_Inter_ADCSetSampleRateFailed = ErrorCodeOffset_AI - 52;
        [System.ComponentModel.Description("Error_AI_Inter_ADCEnableAdjustFailed")]
        public static readonly int Error_AI_Inter_ADCEnableAdjustFailed = ErrorCodeOffset_AI - 53;
        [System.ComponentModel.Description("Error_AI_Inter_ADCSetAdjustDataFailed")]
        public static readonly int Error_AI_Inter_ADCSetAdjustDataFailed = ErrorCodeOffset_AI - 54;
        [System.ComponentModel.Description("Error_AI_Inter_ADCStartFailed")]
        public static readonly int Error_AI_Inter_ADCStartFailed = ErrorCodeOffset_AI - 55;
        /// <summary>
        /// -10156.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_Inter_ADCStoptFailed")]
        public static readonly int Error_AI_Inter_ADCStoptFailed = ErrorCodeOffset_AI - 56;
        /// <summary>
        /// -10157, the last AI code; steps 58 to 99 remain free.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_Inter_RXInitFailed")]
        public static readonly int Error_AI_Inter_RXInitFailed = ErrorCodeOffset_AI - 57;

        /// <summary>
        /// AO base -10200, numerically ErrorCodeOffset_AI - 100, so AI steps must stay below 100 to
        /// keep values unique.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_AO")]
        public static readonly int ErrorCodeOffset_AO = -10200;
        /// <summary>
        /// -10201. The AO block reuses many AI step names but with its own numbering, e.g.
        /// TriggerTypeInvalid is step 17 here and step 24 in AI.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_ChannelNumberInvalid")]
        public static readonly int Error_AO_ChannelNumberInvalid = ErrorCodeOffset_AO - 1;
        [System.ComponentModel.Description("Error_AO_ChannelCountInvalid")]
        public static readonly int Error_AO_ChannelCountInvalid = ErrorCodeOffset_AO - 2;
        [System.ComponentModel.Description("Error_AO_ChannelCountOverRang")]
        public static readonly int Error_AO_ChannelCountOverRang = ErrorCodeOffset_AO - 3;
        [System.ComponentModel.Description("Error_AO_ChannelIndexOverRange")]
        public static readonly int Error_AO_ChannelIndexOverRange = ErrorCodeOffset_AO - 4;
        [System.ComponentModel.Description("Error_AO_VoltageRangInvalid")]
        public static readonly int Error_AO_VoltageRangInvalid = ErrorCodeOffset_AO - 5;
        [System.ComponentModel.Description("Error_AO_CurrentRangeInvalid")]
        public static readonly int Error_AO_CurrentRangeInvalid = ErrorCodeOffset_AO - 6;
        [System.ComponentModel.Description("Error_AO_TerminalInvalid")]
        public static readonly int Error_AO_TerminalInvalid = ErrorCodeOffset_AO - 7;
        [System.ComponentModel.Description("Error_AO_CoupingInvalid")]
        public static readonly int Error_AO_CoupingInvalid = ErrorCodeOffset_AO - 8;
        [System.ComponentModel.Description("Error_AO_TimeBaseSourceInvalid")]
        public static readonly int Error_AO_TimeBaseSourceInvalid = ErrorCodeOffset_AO - 9;
        [System.ComponentModel.Description("Error_AO_SampleClockSourceInvalid")]
        public static readonly int Error_AO_SampleClockSourceInvalid = ErrorCodeOffset_AO - 10;
        /// <summary>
        /// -10211. AO has an update rate code where AI has a sample rate code.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_UpdateRateInvalid")]
        public static readonly int Error_AO_UpdateRateInvalid = ErrorCodeOffset_AO - 11;
        [System.ComponentModel.Description("Error_AO_UnSupportSampleMode")]
        public static readonly int Error_AO_UnSupportSampleMode = ErrorCodeOffset_AO - 12;
        /// <summary>
        /// -10213 for invalid and -10214 for over range, on samples-to-update.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_SamplesToUpdateInvalid")]
        public static readonly int Error_AO_SamplesToUpdateInvalid = ErrorCodeOffset_AO - 13;
        [System.ComponentModel.Description("Error_AO_SamplesToUpdateOverRange")]
        public static readonly int Error_AO_SamplesToUpdateOverRange = ErrorCodeOffset_AO - 14;
        [System.ComponentModel.Description("Error_AO_ReTriggerCountInvalid")]
        public static readonly int Error_AO_ReTriggerCountInvalid = ErrorCodeOffset_AO - 15;
        [System.ComponentModel.Description("Error_AO_TriggerDelayInvalid")]
        public static readonly int Error_AO_TriggerDelayInvalid = ErrorCodeOffset_AO - 16;
        [System.ComponentModel.Description("Error_AO_TriggerTypeInvalid")]
        public static readonly int Error_AO_TriggerTypeInvalid = ErrorCodeOffset_AO - 17;
        [System.ComponentModel.Description("Error_AO_TriggerModeInvalid")]
        public static readonly int Error_AO_TriggerModeInvalid = ErrorCodeOffset_AO - 18;
        [System.ComponentModel.Description("Error_AO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_AO_DigitalTriggerSourceInvalid = ErrorCodeOffset_AO - 19;
        [System.ComponentModel.Description("Error_AO_AnalogTriggerSourceInvalid")]
        public static readonly int Error_AO_AnalogTriggerSourceInvalid = ErrorCodeOffset_AO - 20;
        [System.ComponentModel.Description("Error_AO_AnalogTriggerThresholdInvalid")]
        public static readonly int Error_AO_AnalogTriggerThresholdInvalid = ErrorCodeOffset_AO - 21;
        /// <summary>
        /// -10222.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_BufferSizeInvalid")]
        public static readonly int Error_AO_BufferSizeInvalid = ErrorCodeOffset_AO - 22;
        [System.ComponentModel.Description("Error_AO_DiagnoseFailed")]
        public static readonly int Error_AO_DiagnoseFailed = ErrorCodeOffset_AO - 23;
        [System.ComponentModel.Description("Error_AO_TLastNotAligned")]
        public static readonly int Error_AO_TLastNotAligned = ErrorCodeOffset_AO - 24;
        [System.ComponentModel.Description("Error_AO_TriggerStateNotMatch")]
        public static readonly int Error_AO_TriggerStateNotMatch = ErrorCodeOffset_AO - 25;
        /// <summary>
        /// -10226.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_NotStart")]
        public static readonly int Error_AO_NotStart = ErrorCodeOffset_AO - 26;
        /// <summary>
        /// -10227. The identifier is spelled "Wtite"; the name lookup returns it as is.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_WtiteDataTimeOut")]
        public static readonly int Error_AO_WtiteDataTimeOut = ErrorCodeOffset_AO - 27;
        [System.ComponentModel.Description("Error_AO_BufferPointerIsNull")]
        public static readonly int Error_AO_BufferPointerIsNull = ErrorCodeOffset_AO - 28;
        [System.ComponentModel.Description("Error_AO_DataAddressIsNull")]
        public static readonly int Error_AO_DataAddressIsNull = ErrorCodeOffset_AO - 29;
        /// <summary>
        /// -10230. AO reports an underflow where AI reports an overflow, each with its own value.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_BufferUnderflow")]
        public static readonly int Error_AO_BufferUnderflow = ErrorCodeOffset_AO - 30;
        [System.ComponentModel.Description("Error_AO_TimeOut")]
        public static readonly int Error_AO_TimeOut = ErrorCodeOffset_AO - 31;
        /// <summary>
        /// -10232.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_PleaseWritedDataBeforeStart")]
        public static readonly int Error_AO_PleaseWritedDataBeforeStart = ErrorCodeOffset_AO - 32;
        /// <summary>
        /// -10233.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_WriteSinglePointFailed")]
        public static readonly int Error_AO_WriteSinglePointFailed = ErrorCodeOffset_AO - 33;
        /// <summary>
        /// -10234.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_FirstWriteMustGreaterOrEqual_1K_Points")]
        public static readonly int Error_AO_FirstWriteMustGreaterOrEqual_1K_Points = ErrorCodeOffset_AO - 34;
        /// <summary>
        /// -10235. The identifier contains the digit zero ("A0") rather than the letter; code that
        /// refers to it must use the exact spelling.
        /// </summary>
        [System.ComponentModel.Description("Error_A0_NotSupportWriteDataInCurrentMode")]
        public static readonly int Error_A0_NotSupportWriteDataInCurrentMode = ErrorCodeOffset_AO - 35;
        /// <summary>
        /// -10236.
        /// </summary>
        [System.ComponentModel.Description("Error_A0_BurstLengthIsOdd")]
        public static readonly int Error_A0_BurstLengthIsOdd = ErrorCodeOffset_AO - 36;
        /// <summary>
        /// The AO pin-in-use codes span -10237 to -10240.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_SampleClkInputPinInUse")]
        public static readonly int Error_AO_SampleClkInputPinInUse = ErrorCodeOffset_AO - 37;
        [System.ComponentModel.Description("Error_AO_SampleClkOutputPinInUse")]
        public static readonly int Error_AO_SampleClkOutputPinInUse = ErrorCodeOffset_AO - 38;
        [System.ComponentModel.Description("Error_AO_TriggerInputPinInUse")]
        public static readonly int Error_AO_TriggerInputPinInUse = ErrorCodeOffset_AO - 39;
        [System.ComponentModel.Description("Error_AO_TriggerOutputPinInUse")]
        public static readonly int Error_AO_TriggerOutputPinInUse = ErrorCodeOffset_AO - 40;
        [System.ComponentModel.Description("Error_AO_CalibrationCoefGainInvalid")]
        public static readonly int Error_AO_CalibrationCoefGainInvalid = ErrorCodeOffset_AO - 41;
        /// <summary>
        /// -10242. As at -10149, the Description text differs from the field name, so the name and
        /// message lookups return different strings.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_CalibrationCoefOffsetInvalid")]
        public static readonly int Error_AO_CalibrationOffsetGainInvalid = ErrorCodeOffset_AO - 42;
        /// <summary>
        /// -10250. Numbering jumps from step 42 to step 50, so -10243 to -10249 match no field:
        /// GetErrorCodeName returns "" for them and GetErrorCodeMessage returns, for example,
        /// "-10243".
        /// </summary>
        [System.ComponentModel.Description("Error_AO_Inter_DACInitFailed")]
        public static readonly int Error_AO_Inter_DACInitFailed = ErrorCodeOffset_AO - 50;
        [System.ComponentModel.Description("Error_AO_Inter_DACSetChannelFailed")]
        public static readonly int Error_AO_Inter_DACSetChannelFailed = ErrorCodeOffset_AO - 51;
        [System.ComponentModel.Description("Error_AO_Inter_DACSetSampleRateFailed")]
        public static readonly int Error_AO_Inter_DACSetSampleRateFailed = ErrorCodeOffset_AO - 52;
        [System.ComponentModel.Description("Error_AO_Inter_DACEnableAdjustFailed")]
        public static readonly int Error_AO_Inter_DACEnableAdjustFailed = ErrorCodeOffset_AO - 53;
        [System.ComponentModel.Description("Error_AO_Inter_DACSetAdjustDataFailed")]
        public static readonly int Error_AO_Inter_DACSetAdjustDataFailed = ErrorCodeOffset_AO - 54;
        [System.ComponentModel.Description("Error_AO_Inter_DACStartFailed")]
        public static readonly int Error_AO_Inter_DACStartFailed = ErrorCodeOffset_AO - 55;
        [System.ComponentModel.Description("Error_AO_Inter_DACStoptFailed")]
        public static readonly int Error_AO_Inter_DACStoptFailed = ErrorCodeOffset_AO - 56;
        /// <summary>
        /// -10257, the last AO code.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_Inter_TXInitFailed")]
        public static readonly int Error_AO_Inter_TXInitFailed = ErrorCodeOffset_AO - 57;

        /// <summary>
        /// DI base -10300. DI counts lines and ports instead of channels.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_DI")]
        public static readonly int ErrorCodeOffset_DI = -10300;
        /// <summary>
        /// -10301.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_LineNumberInvalid")]
        public static readonly int Error_DI_LineNumberInvalid = ErrorCodeOffset_DI - 1;
        [System.ComponentModel.Description("Error_DI_LineCountInvalid")]
        public static readonly int Error_DI_LineCountInvalid = ErrorCodeOffset_DI - 2;
        [System.ComponentModel.Description("Error_DI_LineCountOverRang")]
        public static readonly int Error_DI_LineCountOverRang = ErrorCodeOffset_DI - 3;
        [System.ComponentModel.Description("Error_DI_LineIndexOverRange")]
        public static readonly int Error_DI_LineIndexOverRange = ErrorCodeOffset_DI - 4;
        /// <summary>
        /// The port codes are -10305 to -10308, parallel to the line codes at -10301 to -10304.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_PortNumberInvalid")]
        public static readonly int Error_DI_PortNumberInvalid = ErrorCodeOffset_DI - 5;
        [System.ComponentModel.Description("Error_DI_PortCountInvalid")]
        public static readonly int Error_DI_PortCountInvalid = ErrorCodeOffset_DI - 6;
        [System.ComponentModel.Description("Error_DI_PortCountOverRang")]
        public static readonly int Error_DI_PortCountOverRang = ErrorCodeOffset_DI - 7;
        [System.ComponentModel.Description("Error_DI_PortIndexOverRange")]
        public static readonly int Error_DI_PortIndexOverRange = ErrorCodeOffset_DI - 8;
        [System.ComponentModel.Description("Error_DI_TimeBaseSourceInvalid")]
        public static readonly int Error_DI_TimeBaseSourceInvalid = ErrorCodeOffset_DI - 9;
        [System.ComponentModel.Description("Error_DI_SampleClockSourceInvalid")]
        public static readonly int Error_DI_SampleClockSourceInvalid = ErrorCodeOffset_DI - 10;
        /// <summary>
        /// -10311.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_SampleRateInvalid")]
        public static readonly int Error_DI_SampleRateInvalid = ErrorCodeOffset_DI - 11;
        [System.ComponentModel.Description("Error_DI_UnSupportSampleMode")]
        public static readonly int Error_DI_UnSupportSampleMode = ErrorCodeOffset_DI - 12;
        [System.ComponentModel.Description("Error_DI_SamplesToAcquireInvalid")]
        public static readonly int Error_DI_SamplesToAcquireInvalid = ErrorCodeOffset_DI - 13;
        [System.ComponentModel.Description("Error_DI_SamplesToAcquireOverRange")]
        public static readonly int Error_DI_SamplesToAcquireOverRange = ErrorCodeOffset_DI - 14;
        /// <summary>
        /// -10315.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_DI_SamplesToAcquireNotLessPreTriggerSamples = ErrorCodeOffset_DI - 15;
        [System.ComponentModel.Description("Error_DI_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_DI_SampleModeAndTriggerModeNotMatch = ErrorCodeOffset_DI - 16;
        [System.ComponentModel.Description("Error_DI_PreTriggerSamplesInvalid")]
        public static readonly int Error_DI_PreTriggerSamplesInvalid = ErrorCodeOffset_DI - 17;
        [System.ComponentModel.Description("Error_DI_ReTriggerCountInvalid")]
        public static readonly int Error_DI_ReTriggerCountInvalid = ErrorCodeOffset_DI - 18;
        [System.ComponentModel.Description("Error_DI_TriggerDelayInvalid")]
        public static readonly int Error_DI_TriggerDelayInvalid = ErrorCodeOffset_DI - 19;
        [System.ComponentModel.Description("Error_DI_TriggerTypeInvalid")]
        public static readonly int Error_DI_TriggerTypeInvalid = ErrorCodeOffset_DI - 20;
        [System.ComponentModel.Description("Error_DI_TriggerModeInvalid")]
        public static readonly int Error_DI_TriggerModeInvalid = ErrorCodeOffset_DI - 21;
        [System.ComponentModel.Description("Error_DI_DigitalTriggerSourceInvalid")]
        public static readonly int Error_DI_DigitalTriggerSourceInvalid = ErrorCodeOffset_DI - 22;
        /// <summary>
        /// -10323.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_BufferSizeInvalid")]
        public static readonly int Error_DI_BufferSizeInvalid = ErrorCodeOffset_DI - 23;
        [System.ComponentModel.Description("Error_DI_DiagnoseFailed")]
        public static readonly int Error_DI_DiagnoseFailed = ErrorCodeOffset_DI - 24;
        [System.ComponentModel.Description("Error_DI_TLastNotAligned")]
        public static readonly int Error_DI_TLastNotAligned = ErrorCodeOffset_DI - 25;
        [System.ComponentModel.Description("Error_DI_TriggerStateNotMatch")]
        public static readonly int Error_DI_TriggerStateNotMatch = ErrorCodeOffset_DI - 26;
        [System.ComponentModel.Description("Error_DI_NotStart")]
        public static readonly int Error_DI_NotStart = ErrorCodeOffset_DI - 27;
        /// <summary>
        /// -10328.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_ReadDataTimeOut")]
        public static readonly int Error_DI_ReadDataTimeOut = ErrorCodeOffset_DI - 28;
        [System.ComponentModel.Description("Error_DI_BufferPointerIsNull")]
        public static readonly int Error_DI_BufferPointerIsNull = ErrorCodeOffset_DI - 29;
        [System.ComponentModel.Description("Error_DI_DataAddressIsNull")]
        public static readonly int Error_DI_DataAddressIsNull = ErrorCodeOffset_DI - 30;
        [System.ComponentModel.Description("Error_DI_BufferOverflow")]
        public static readonly int Error_DI_BufferOverflow = ErrorCodeOffset_DI - 31;
        /// <summary>
        /// -10332, the last contiguous DI code.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_TimeOut")]
        public static readonly int Error_DI_TimeOut = ErrorCodeOffset_DI - 32;
        /// <summary>
        /// -10350. Steps 33 to 49 are unassigned, so -10333 to -10349 resolve to an empty name and
        /// a numeric message.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_Inter_RXInitFailed")]
        public static readonly int Error_DI_Inter_RXInitFailed = ErrorCodeOffset_DI - 50;


        /// <summary>
        /// DO base -10400.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_DO")]
        public static readonly int ErrorCodeOffset_DO = -10400;
        /// <summary>
        /// -10401.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_LineNumberInvalid")]
        public static readonly int Error_DO_LineNumberInvalid = ErrorCodeOffset_DO - 1;
        [System.ComponentModel.Description("Error_DO_LineCountInvalid")]
        public static readonly int Error_DO_LineCountInvalid = ErrorCodeOffset_DO - 2;
        [System.ComponentModel.Description("Error_DO_LineCountOverRang")]
        public static readonly int Error_DO_LineCountOverRang = ErrorCodeOffset_DO - 3;
        [System.ComponentModel.Description("Error_DO_LineIndexOverRange")]
        public static readonly int Error_DO_LineIndexOverRange = ErrorCodeOffset_DO - 4;
        [System.ComponentModel.Description("Error_DO_PortNumberInvalid")]
        public static readonly int Error_DO_PortNumberInvalid = ErrorCodeOffset_DO - 5;
        [System.ComponentModel.Description("Error_DO_PortCountInvalid")]
        public static readonly int Error_DO_PortCountInvalid = ErrorCodeOffset_DO - 6;
        [System.ComponentModel.Description("Error_DO_PortCountOverRang")]
        public static readonly int Error_DO_PortCountOverRang = ErrorCodeOffset_DO - 7;
        [System.ComponentModel.Description("Error_DO_PortIndexOverRange")]
        public static readonly int Error_DO_PortIndexOverRange = ErrorCodeOffset_DO - 8;
        [System.ComponentModel.Description("Error_DO_TimeBaseSourceInvalid")]
        public static readonly int Error_DO_TimeBaseSourceInvalid = ErrorCodeOffset_DO - 9;
        [System.ComponentModel.Description("Error_DO_SampleClockSourceInvalid")]
        public static readonly int Error_DO_SampleClockSourceInvalid = ErrorCodeOffset_DO - 10;
        /// <summary>
        /// -10411.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_UpdateRateInvalid")]
        public static readonly int Error_DO_UpdateRateInvalid = ErrorCodeOffset_DO - 11;
        [System.ComponentModel.Description("Error_DO_UnSupportSampleMode")]
        public static readonly int Error_DO_UnSupportSampleMode = ErrorCodeOffset_DO - 12;
        [System.ComponentModel.Description("Error_DO_SamplesToUpdateInvalid")]
        public static readonly int Error_DO_SamplesToUpdateInvalid = ErrorCodeOffset_DO - 13;
        [System.ComponentModel.Description("Error_DO_SamplesToUpdateOverRange")]
        public static readonly int Error_DO_SamplesToUpdateOverRange = ErrorCodeOffset_DO - 14;
        [System.ComponentModel.Description("Error_DO_ReTriggerCountInvalid")]
        public static readonly int Error_DO_ReTriggerCountInvalid = ErrorCodeOffset_DO - 15;
        [System.ComponentModel.Description("Error_DO_TriggerDelayInvalid")]
        public static readonly int Error_DO_TriggerDelayInvalid = ErrorCodeOffset_DO - 16;
        [System.ComponentModel.Description("Error_DO_TriggerTypeInvalid")]
        public static readonly int Error_DO_TriggerTypeInvalid = ErrorCodeOffset_DO - 17;
        [System.ComponentModel.Description("Error_DO_TriggerModeInvalid")]
        public static readonly int Error_DO_TriggerModeInvalid = ErrorCodeOffset_DO - 18;
        [System.ComponentModel.Description("Error_DO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_DO_DigitalTriggerSourceInvalid = ErrorCodeOffset_DO - 19;
        [System.ComponentModel.Description("Error_DO_BufferSizeInvalid")]
        public static readonly int Error_DO_BufferSizeInvalid = ErrorCodeOffset_DO - 20;
        [System.ComponentModel.Description("Error_DO_DiagnoseFailed")]
        public static readonly int Error_DO_DiagnoseFailed = ErrorCodeOffset_DO - 21;
        [System.ComponentModel.Description("Error_DO_TLastNotAligned")]
        public static readonly int Error_DO_TLastNotAligned = ErrorCodeOffset_DO - 22;
        [System.ComponentModel.Description("Error_DO_TriggerStateNotMatch")]
        public static readonly int Error_DO_TriggerStateNotMatch = ErrorCodeOffset_DO - 23;
        [System.ComponentModel.Description("Error_DO_NotStart")]
        public static readonly int Error_DO_NotStart = ErrorCodeOffset_DO - 24;
        /// <summary>
        /// -10425. Spelled "Wtite", as in the AO block.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_WtiteDataTimeOut")]
        public static readonly int Error_DO_WtiteDataTimeOut = ErrorCodeOffset_DO - 25;
        [System.ComponentModel.Description("Error_DO_BufferPointerIsNull")]
        public static readonly int Error_DO_BufferPointerIsNull = ErrorCodeOffset_DO - 26;
        [System.ComponentModel.Description("Error_DO_DataAddressIsNull")]
        public static readonly int Error_DO_DataAddressIsNull = ErrorCodeOffset_DO - 27;
        /// <summary>
        /// -10428.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_BufferUnderflow")]
        public static readonly int Error_DO_BufferUnderflow = ErrorCodeOffset_DO - 28;
        [System.ComponentModel.Description("Error_DO_TimeOut")]
        public static readonly int Error_DO_TimeOut = ErrorCodeOffset_DO - 29;
        /// <summary>
        /// -10430.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_PleaseWritedDataBeforeStart")]
        public static readonly int Error_DO_PleaseWritedDataBeforeStart = ErrorCodeOffset_DO - 30;
        /// <summary>
        /// -10431, the last contiguous DO code.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_FirstWriteMustGreaterOrEqual_1K_Points")]
        public static readonly int Error_DO_FirstWriteMustGreaterOrEqual_1K_Points = ErrorCodeOffset_DO - 31;
        /// <summary>
        /// -10450. -10432 to -10449 have no field.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_Inter_TXInitFailed")]
        public static readonly int Error_DO_Inter_TXInitFailed = ErrorCodeOffset_DO - 50;

        /***************************************CIO*******************************************************/
        [System.ComponentModel.Description("ErrorCodeOffset_CIO")]
        public static readonly int ErrorCodeOffset_CIO = -10500;
        /// <summary>
        /// -10500 - 1 = -10501, the first CIO code; the base ErrorCodeOffset_CIO is declared just
        /// above.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_ChannelInvalid")]
        public static readonly int Error_CIO_ChannelInvalid = ErrorCodeOffset_CIO - 1;
        /// <summary>
        /// -10502.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_ChannelIsReserved")]
        public static readonly int Error_CIO_ChannelIsReserved = ErrorCodeOffset_CIO - 2;
        [System.ComponentModel.Description("Error_CIO_ConfigInitCountFailed")]
        public static readonly int Error_CIO_ConfigInitCountFailed = ErrorCodeOffset_CIO - 3;
        [System.ComponentModel.Description("Error_CIO_ConfigDirectionFailed")]
        public static readonly int Error_CIO_ConfigDirectionFailed = ErrorCodeOffset_CIO - 4;
        [System.ComponentModel.Description("Error_CIO_ConfigCounterTypeFailed")]
        public static readonly int Error_CIO_ConfigCounterTypeFailed = ErrorCodeOffset_CIO - 5;
        /// <summary>
        /// -10506. The identifier has a double underscore, and the name lookup returns it that way.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO__TimeBaseSourceInvalid")]
        public static readonly int Error_CIO__TimeBaseSourceInvalid = ErrorCodeOffset_CIO - 6;
        [System.ComponentModel.Description("Error_CIO_SampleClockSourceInvalid")]
        public static readonly int Error_CIO_SampleClockSourceInvalid = ErrorCodeOffset_CIO - 7;
        [System.ComponentModel.Description("Error_CIO_SampleRateInvalid")]
        public static readonly int Error_CIO_SampleRateInvalid = ErrorCodeOffset_CIO - 8;
        [System.ComponentModel.Description("Error_CIO_UnSupportSampleMode")]
        public static readonly int Error_CIO_UnSupportSampleMode = ErrorCodeOffset_CIO - 9;
        [System.ComponentModel.Description("Error_CIO_SamplesToAcquireInvalid")]
        public static readonly int Error_CIO_SamplesToAcquireInvalid = ErrorCodeOffset_CIO - 10;
        [System.ComponentModel.Description("Error_CIO_SamplesToAcquireOverRange")]
        public static readonly int Error_CIO_SamplesToAcquireOverRange = ErrorCodeOffset_CIO - 11;
        [System.ComponentModel.Description("Error_CIO_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_CIO_SamplesToAcquireNotLessPreTriggerSamples = ErrorCodeOffset_CIO - 12;
        [System.ComponentModel.Description("Error_CIO_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_CIO_SampleModeAndTriggerModeNotMatch = ErrorCodeOffset_CIO - 13;
        [System.ComponentModel.Description("Error_CIO_PreTriggerSamplesInvalid")]
        public static readonly int Error_CIO_PreTriggerSamplesInvalid = ErrorCodeOffset_CIO - 14;
        [System.ComponentModel.Description("Error_CIO_ReTriggerCountInvalid")]
        public static readonly int Error_CIO_ReTriggerCountInvalid = ErrorCodeOffset_CIO - 15;
        [System.ComponentModel.Description("Error_CIO_TriggerDelayInvalid")]
        public static readonly int Error_CIO_TriggerDelayInvalid = ErrorCodeOffset_CIO - 16;
        [System.ComponentModel.Description("Error_CIO_TriggerTypeInvalid")]
        public static readonly int Error_CIO_TriggerTypeInvalid = ErrorCodeOffset_CIO - 17;
        [System.ComponentModel.Description("Error_CIO_TriggerModeInvalid")]
        public static readonly int Error_CIO_TriggerModeInvalid = ErrorCodeOffset_CIO - 18;
        [System.ComponentModel.Description("Error_CIO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_CIO_DigitalTriggerSourceInvalid = ErrorCodeOffset_CIO - 19;
        /// <summary>
        /// -10520.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_SampleModeDoesNotSupportFrequencyOrPeriodMeasure")]
        public static readonly int Error_CIO_SampleModeDoesNotSupportFrequencyOrPeriodMeasure = ErrorCodeOffset_CIO - 20;
        [System.ComponentModel.Description("Error_CIO_ConfigInitDelayFailed")]
        public static readonly int Error_CIO_ConfigInitDelayFailed = ErrorCodeOffset_CIO - 21;
        [System.ComponentModel.Description("Error_CIO_ConfigIdleStateFailed")]
        public static readonly int Error_CIO_ConfigIdleStateFailed = ErrorCodeOffset_CIO - 22;
        /// <summary>
        /// -10523.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_ClockTypeDoesNotSupportFrequencyOrPeriodMeasure")]
        public static readonly int Error_CIO_ClockTypeDoesNotSupportFrequencyOrPeriodMeasure = ErrorCodeOffset_CIO - 23;
        /// <summary>
        /// -10524.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_Inter_ReadFrequencyOrPeriodMeasureDataInvalid")]
        public static readonly int Error_CIO_Inter_ReadFrequencyOrPeriodMeasureDataInvalid = ErrorCodeOffset_CIO - 24;
        /// <summary>
        /// -10525.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_ReadValueTimeOut")]
        public static readonly int Error_CIO_ReadValueTimeOut = ErrorCodeOffset_CIO - 25;
        [System.ComponentModel.Description("Error_CIO_NoDataWrittenYet")]
        public static readonly int Error_CIO_NoDataWrittenYet = ErrorCodeOffset_CIO - 26;
        [System.ComponentModel.Description("Error_CIO_SetWorkModeFailed")]
        public static readonly int Error_CIO_SetWorkModeFailed = ErrorCodeOffset_CIO - 27;
        /// <summary>
        /// -10528.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_SampleModeDoesNotSupportEncoder")]
        public static readonly int Error_CIO_SampleModeDoesNotSupportEncoder = ErrorCodeOffset_CIO - 28;
        /// <summary>
        /// -10529.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_DelayTooShort")]
        public static readonly int Error_CIO_DelayTooShort = ErrorCodeOffset_CIO - 29;
        [System.ComponentModel.Description("Error_CIO_TimebaseConfigFailed")]
        public static readonly int Error_CIO_TimebaseConfigFailed = ErrorCodeOffset_CIO - 30;
        [System.ComponentModel.Description("Error_CIO_ConfigReverseFailed")]
        public static readonly int Error_CIO_ConfigReverseFailed = ErrorCodeOffset_CIO - 31;
        [System.ComponentModel.Description("Error_CIO_ReadValueFailed")]
        public static readonly int Error_CIO_ReadValueFailed = ErrorCodeOffset_CIO - 32;
        /// <summary>
        /// -10533.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_BufferOverflow")]
        public static readonly int Error_CIO_BufferOverflow = ErrorCodeOffset_CIO - 33;
        [System.ComponentModel.Description("Error_CIO_PleaseWritedDataBeforeStart")]
        public static readonly int Error_CIO_PleaseWritedDataBeforeStart = ErrorCodeOffset_CIO - 34;
        /// <summary>
        /// -10535, the last contiguous CIO code before the jump to step 50.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_NotStart")]
        public static readonly int Error_CIO_NotStart = ErrorCodeOffset_CIO - 35;
        /// <summary>
        /// -10550. -10536 to -10549 are unassigned.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_Inter_RXInitFailed")]
        public static readonly int Error_CIO_Inter_RXInitFailed = ErrorCodeOffset_CIO - 50;
        /// <summary>
        /// -10551.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_Inter_TXInitFailed")]
        public static readonly int Error_CIO_Inter_TXInitFailed = ErrorCodeOffset_CIO - 51;
        /// <summary>
        /// -10552. In this block the pin-in-use codes follow the Inter_ codes instead of coming
        /// before them, and run to -10557.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_EdgeCountPinInUse")]
        public static readonly int Error_CIO_EdgeCountPinInUse = ErrorCodeOffset_CIO - 52;
        [System.ComponentModel.Description("Error_CIO_PulseWidthPinInUse")]
        public static readonly int Error_CIO_PulseWidthPinInUse = ErrorCodeOffset_CIO - 53;
        [System.ComponentModel.Description("Error_CIO_FrequencyOrPeriodPinInUse")]
        public static readonly int Error_CIO_FrequencyOrPeriodPinInUse = ErrorCodeOffset_CIO - 54;
        [System.ComponentModel.Description("Error_CIO_EdgeSeparationPinInUse")]
        public static readonly int Error_CIO_EdgeSeparationPinInUse = ErrorCodeOffset_CIO - 55;
        [System.ComponentModel.Description("Error_CIO_EncoderPinInUse")]
        public static readonly int Error_CIO_EncoderPinInUse = ErrorCodeOffset_CIO - 56;
        /// <summary>
        /// -10557, the last CIO code.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_CoPinInUse")]
        public static readonly int Error_CIO_CoPinInUse = ErrorCodeOffset_CIO - 57;

        /**************************************PFI AND PXITRIGGER*****************************************/
        [System.ComponentModel.Description("ErrorCodeOffset_PFI")]
        public static readonly int ErrorCodeOffset_PFI = -10600;
        /// <summary>
        /// -10601, the first code in the PFI block, whose base ErrorCodeOffset_PFI (-10600) is
        /// declared just above. Its DIO prefix does not place it in the DI or DO blocks.
        /// </summary>
        [System.ComponentModel.Description("Error_DIO_LineIsReserved")]
        public static readonly int Error_DIO_LineIsReserved = ErrorCodeOffset_PFI - 1;
        /// <summary>
        /// -10602 for an invalid PFI line and -10603 for a reserved one.
        /// </summary>
        [System.ComponentModel.Description("Error_PFI_LineInvalid")]
        public static readonly int Error_PFI_LineInvalid = ErrorCodeOffset_PFI - 2;
        [System.ComponentModel.Description("Error_PFI_LineIsReserved")]
        public static readonly int Error_PFI_LineIsReserved = ErrorCodeOffset_PFI - 3;
        /// <summary>
        /// -10604. "Trgger" is the exact spelling in both this identifier and the next one.
        /// </summary>
        [System.ComponentModel.Description("Error_PXITrgger_LineInvalid")]
        public static readonly int Error_PXITrgger_LineInvalid = ErrorCodeOffset_PFI - 4;
        [System.ComponentModel.Description("Error_PXITrgger_LineIsReserved")]
        public static readonly int Error_PXITrgger_LineIsReserved = ErrorCodeOffset_PFI - 5;
        /// <summary>
        /// -10606, the lowest value in the class. A new block at -10700 would need its base
        /// declared before any field that subtracts from it.
        /// </summary>
        [System.ComponentModel.Description("Error_PFI_FilterPulseWidthOverflow")]
        public static readonly int Error_PFI_FilterPulseWidthOverflow = ErrorCodeOffset_PFI - 6;

        /// <summary>
        /// 根据错误码返回错误码变量的名称字符串
        /// </summary>
        public static string GetErrorCodeName(int errorCode)
        {
            // A matched code returns its identifier, e.g. -10001 gives "Error_OpenDeviceFailed",
            // and a base value such as -10100 gives "ErrorCodeOffset_AI". An unmatched code gives
            // string.Empty rather than null, so callers can concatenate without a null check.
            return GetFieldInfoByErrorCode(errorCode)?.Name??string.Empty;
        }
        /// <summary>
        /// 根据错误码返回错误码描述
        /// </summary>
        public static string GetErrorCodeMessage(int errorCode)
        {
            // This repeats the full reflective scan, with no caching, so each call walks every
            // field in the class.
            var fieldInfo = GetFieldInfoByErrorCode(errorCode);
            // For an unmatched code fieldInfo is null, the null-conditional leaves atrs null, and
            // control falls through to the numeric fallback.
            var atrs = fieldInfo?.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), true);
            // Each field shown carries one Description attribute. The length test only matters for
            // a field added without one, which would then fall through to the number.
            if (atrs!=null && atrs.Length>0)
            {
                // The first attribute is taken. The cast holds because the query above filtered by
                // DescriptionAttribute.
                return ((System.ComponentModel.DescriptionAttribute)atrs[0]).Description;
            }
            // The fallback is the decimal text of the input, e.g. -9999 gives "-9999", so this
            // method never returns an empty string, unlike GetErrorCodeName.
            return errorCode.ToString();
        }
        /// <summary>
        /// This linear search returns the first public static field whose value equals errorCode,
        /// or null. Both public lookups depend on it, and cost grows with the number of fields.
        /// </summary>
        private static System.Reflection.FieldInfo GetFieldInfoByErrorCode(int errorCode)
        {
            // Public plus Static is required: without Public or NonPublic, reflection returns no
            // fields. The result includes the base offset fields as well as the failure codes,
            // which is why bases resolve by value too.
            var allErrorCodeFields = typeof(JYError).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            // GetFields does not promise any order. If two fields ever held the same value, the
            // name returned could vary. All values are distinct now, and keeping them unique keeps
            // both lookups deterministic.
            foreach (var fieldInfo in allErrorCodeFields)
            {
                // The instance argument is null because the fields are static; the int comes back
                // boxed as object.
                var errorCodeTemp = fieldInfo.GetValue(null);
                // The type test comes before the unboxing cast, so a public static field of
                // another type would be skipped instead of throwing InvalidCastException.
                if (errorCodeTemp is int && (int)errorCodeTemp == errorCode)
                {
                    // The search stops at the first match.
                    return fieldInfo;
                }
            }
            // No field matched; GetErrorCodeName turns this null into string.Empty and
            // GetErrorCodeMessage turns it into the numeric string.
            return null;
        }
    }

}

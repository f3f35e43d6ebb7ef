/*
 * Names driver error codes as negative integers, with UnKnown as 0; every value is explicit, so
 * members can be reordered without changing any code.
 */
namespace VELROLIN
{
	public enum JYDriverExceptionPublic
	{
		UnKnown = 0,
		/// <summary>
		/// Codes -10001 to -10010 concern opening, closing and resetting the device, its properties
		/// and reserved resources.
		/// </summary>
		OpenDeviceFailed = -10001,
		CloseDeviceFailed = -10002,
		ResetDeviceFailed = -10003,
		GetDevicePropertyFailed = -10004,
		SetDevicePropertyFailed = -10005,
		HardwareResourceIsReserved = -10006,
		MethodNotPermitedToCallWhenCurrentStatus = -10007,
		InvalidUserDataBuffer = -10008,
		NoChannelAdded = -10009,
		NotSupportOperationForCurrentDevice = -10010,
		/// <summary>
		/// Task and parameter codes run from -10100 to -10115 without gaps.
		/// </summary>
		CreatTaskFailed = -10100,
		StartTaskFailed = -10101,
		StopTaskFailed = -10102,
		TaskHasNotStarted = -10103,
		TaskHasStartedCannotPerformTheSetOperation = -10104,
		ChannelNumberParameterInvalid = -10105,
		ChannelInputRangeParameterInvalid = -10106,
		ChannelTerminalParameterInvalid = -10107,
		ChannelCouplingParameterInvalid = -10108,
		SampeleModeParameterInvalid = -10109,
		SampleClockParameterInvalid = -10110,
		SampleRateParameterInvalid = -10111,
		UpdateRateParameterInvalid = -10112,
		TriggerParameterInvalid = -10113,
		ReferenceTriggerDoesNotMatchWithSampleMode = -10114,
		PretriggerPointCanNotBeLongerThanTheNumberOfFinitePoint = -10115,
		/// <summary>
		/// Data, buffer, trigger and counter codes restart at -10016 and reach -10031; no member
		/// holds -10032, so casting that number gives an unnamed value.
		/// </summary>
		ReadDataFailed = -10016,
		ReadDataTimeout = -10017,
		WriteDataFailed = -10018,
		WriteDataTimeout = -10019,
		WriteDataLengthCannotBeLessThanN = -10020,
		BufferDataOverflow = -10021,
		BufferDataDownflow = -10022,
		CheckBufferFailed = -10023,
		PointInvalidInFiniteMode = -10024,
		ReadPointInvalid = -10025,
		OnlySupportRecordMode = -10026,
		SendSoftTirggerFailed = -10027,
		TaskTimeout = -10028,
		CounterParametersInvalid = -10029,
		WritePointInvalid = -10030,
		SignalExportDestinationInvalid = -10031,
		InvalidParameter = -10033
	}
}

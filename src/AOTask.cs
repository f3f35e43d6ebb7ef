using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace VELROLIN
{
    /// <summary>
    /// The tool class for ao task.
    /// </summary>
    public sealed class VELROLINAOTask
    {

        // Member variable header

        /// <summary>
        /// The AO channels to output.
        /// </summary>
        public List<AOChannel> Channels { get; }
    
        /// <summary>
        /// The work mode of ao task.
        /// </summary>
        public AOMode Mode { get; set; }

        /// <summary>
        /// The update rate of ao task.
        /// </summary>
        public double UpdateRate
        {
            get
            {
                // The getter reports the rate actually produced by an integer divider of the board
                // clock, not the rate that was requested. For example, a 10,000,000 Hz board clock
                // with 300,000 requested gives divider floor(33.33) = 33, which reports about
                // 303,030.3.
                uint updateDiv = (uint)Math.Floor(_device.BoardClockRate / _adjustedUpdateRate);
                return _device.BoardClockRate / updateDiv;
            }
            set
            {
                // A requested rate must be greater than 0 and no higher than the device's
                // MaxUpdateRate. A refused rate is not stored, so the rate before stays.
                if (value <= 0 || value > _device.MaxUpdateRate)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "UpdateRate invalid");
                }
                _adjustedUpdateRate = value;
            }
        }

        /// <summary>
        /// The samples to update only uses for finite mode.
        /// </summary>
        public int SamplesToUpdate { get; set; }

        /// <summary>
        /// The sample points available in ao's on board memory buffer
        /// </summary>
        public uint AvaliableLenInSamples
        {
            get
            {
                // Before Start the device is not queried and this returns 0.
                if (!_aoStarted)
                {
                    return 0;
                }
                _result = VELROLINImport.VELROLIN_AO_CheckBufferStatus(_device.Handle,
                                                                        out _availableSamples,
                                                                        out _transferedSamples,
                                                                        out _overrun);
                if (_result != 0)
                {
                    throw new JYDriverException(_result, JYError.GetErrorCodeMessage(_result));
                }
                // An overrun reported by the buffer status is raised as an exception, so reading
                // this property can throw while the task is running.
                if (_overrun)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataDownflow, "BufferDataDownflow");
                }
                return _availableSamples;
            }
        }

        /// <summary>
        /// The action dac device should perform after transfering a finite amount of data
        /// </summary>
        public OutputCompleteState CompleteState { get; set; }

        /// <summary>
        /// The samples has been transfered.
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                // Unlike AvaliableLenInSamples, this property ignores the overrun flag.
                if (_aoStarted)
                {
                    _result = VELROLINImport.VELROLIN_AO_CheckBufferStatus(_device.Handle,
                                                                            out _availableSamples,
                                                                            out _transferedSamples,
                                                                            out _overrun);
                    if (_result != 0)
                    {
                        throw new JYDriverException(_result, JYError.GetErrorCodeMessage(_result));
                    }
                    return _transferedSamples;
                }
                return 0;
            }
        }

        /// <summary>
        /// The action performs after the activation of ao task
        /// </summary>
        public AOTrigger Trigger { get; set; } = new AOTrigger(AOTriggerType.Immediate);

        /// <summary>
        /// This is the clock source and external rate that ConfigClock sends during Start.
        /// </summary>
        public AOSampleClock SampleClock { get; set; }

        /// <summary>
        /// Routes added here are armed in Start and undone in Stop.
        /// </summary>
        public AOSignalExport SignalExport { get; set; }

        //Self defined variable definition
        private VELROLINDevice _device = null;
        public VELROLINDevice Device
        {
            get { return _device; }
        }

        /// <summary>
        /// This flag is set only after the device start succeeds. Channel edits are blocked while
        /// it is set, and it switches single-point writes from buffering to direct output.
        /// </summary>
        private bool _aoStarted = false;
        private int _result = 0;
        private uint _availableSamples;
        private ulong _transferedSamples;
        private bool _overrun = false;
        /// <summary>
        /// This is the channel list in the char form that the native enable call takes. The array
        /// is reused when the channel count is unchanged.
        /// </summary>
        private char[] channels;
        private GCHandle handle;
        private IntPtr arrayAddress = IntPtr.Zero;

        private double _adjustedUpdateRate;
        /// <summary>
        /// Single-point values written before Start are held here in channel-adding order and sent
        /// to the device during Start when the mode is Single.
        /// </summary>
        private double[] _aoWriteSinglePoint = new double[2];
        // Member function

        /// <summary>
        /// Constructor
        /// </summary>
        public VELROLINAOTask()
        {
            // The parameterless constructor always opens device index 0.
            _device = VELROLINDevice.GetInstance(0);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed");
            }
            Channels = new List<AOChannel>();
            Init();
        }

        public VELROLINAOTask(string boardName)
        {
            _device = VELROLINDevice.GetInstance(boardName);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            Channels = new List<AOChannel>();
            Init();
        }
        
        private void Init()
        {
            // The defaults are 500,000 updates per second, Single mode, 1000 finite samples,
            // internal clock, immediate trigger and Hold on completion.
            _adjustedUpdateRate = 500000;
            Mode = AOMode.Single;
            SamplesToUpdate = 1000;
            SampleClock = new AOSampleClock();
            Trigger.Type = AOTriggerType.Immediate;
            SignalExport = new AOSignalExport(_device);
            CompleteState = OutputCompleteState.Hold;
            
        }

        /// <summary>
        /// Add a channel.
        /// </summary>
        ///
        /// <param name="chnId">The channel to be added.</param>
        public void AddChannel(int chnId)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation,
                    "TaskHasStartedCannotPerformTheSetOperation");
            }
            // Passing -1 replaces the current list with every AO channel on the device in
            // ascending order. It does not throw if some of those channels were already added.
            if (-1 == chnId)
            {
                Channels.Clear();
                int c = (int)_device.AOChannelCount;
                for (int i = 0; i < c; i++)
                {
                    Channels.Add(new AOChannel(i));
                }
                return;
            }
            if (chnId < 0 || chnId >= _device.AOChannelCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            // A channel may appear only once, because its position in the list sets its slot in
            // the interleaved data.
            if (Channels.FindIndex(t => t.ChannelID == chnId) >= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Channel has been added, cannot add again");
            }
            Channels.Add(new AOChannel(chnId));
        }

        /// <summary>
        /// Add channels.
        /// </summary>
        ///
        /// <param name="chnsId">An array of channels to be added.</param>
        public void AddChannel(int[] chnsId)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation,
                    "TaskHasStartedCannotPerformTheSetOperation");
            }
            // Max and Min throw on an empty array, so an empty array is rejected before range
            // checking.
            if(chnsId.Max() >= _device.AOChannelCount || chnsId.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            // Channels are added one at a time, so a duplicate later in the array throws after the
            // earlier entries have been kept.
            for (int i = 0; i < chnsId.Length; ++i)
            {
                if (Channels.FindIndex(t => t.ChannelID == chnsId[i]) >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Channel has been added, cannot add again");
                }
                Channels.Add(new AOChannel(chnsId[i]));
            }
        }

        /// <summary>
        /// Remove a channel.
        /// </summary>
        ///
        /// <param name="chnId">The channel to be removed.Pass -1 can let all channels removed</param>
        public void RemoveChannel(int chnId)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation,
                    "TaskHasStartedCannotPerformTheSetOperation");
            }
            if (-1 == chnId)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AO Channels!");
                Channels.Clear();
                return;
            }
            // Only the first match is removed. The add methods already prevent the same channel
            // from appearing twice.
            int index = Channels.FindIndex(t => t.ChannelID == chnId);
            if (index >= 0)
            {
                Channels.RemoveAt(index);
                return;
            }
            throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
        }
        
        /// <summary>
        /// Write the output data to the device.
        /// </summary>
        ///
        /// <param name="buf">The data to be written，IntPtr type should be manage for internal invoke.</param>
        /// 
        /// <param name="samplesPerChannel">The numbers of data to be written in one channel.</param>
        ///
        /// <param name="timeout">The wait time before the data is written.</param>
        public void WriteData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            int result = 0;
            uint samplesWritten = 0;
            // The total sample count is samples per channel times the number of channels. For
            // example, 500 samples on 2 channels is 1000 values. The caller must supply that many
            // interleaved values at buf.
            uint count = (uint)(samplesPerChannel * Channels.Count);
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            result = VELROLINImport.VELROLIN_AO_WriteData(_device.Handle, buf, count, timeout, out samplesWritten);
            
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            
        }

        /// <summary>
        /// Write the output data to the device.
        /// </summary>
        ///
        /// <param name="buf">The data to be written, note,the scaling order of data must be in accordance with the adding order while initialization. eg.
        /// if first call is task.Channels.Add(0) and then task.Channels.Add(1).thus,the data array should be scaled in [sample,channel] way.
        /// if first call is task.Channels.Add(1) and then task.Channels.Add(0),then ,the data array should be scaled in [channel,sample] way.</param>
        ///
        /// <param name="timeout">The wait time before the data is written.</param>
        public void WriteData(double[,] buf, int timeout = 10000)
        {
            int result = 0;
            uint samplesWritten = 0;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            try
            {
                // The array is pinned so the garbage collector cannot move it while the native
                // call reads through the raw address.
                handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
                arrayAddress = handle.AddrOfPinnedObject();
                // The whole 2D array is written in its row-major memory order, so each row must
                // hold one sample for every channel in channel-adding order.
                result = VELROLINImport.VELROLIN_AO_WriteData(_device.Handle, arrayAddress, (uint)buf.Length, timeout, out samplesWritten);
                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }
            }
            finally
            {
                arrayAddress = IntPtr.Zero;
                // The pin is released whether or not the write succeeded.
                handle.Free();
            }
        }

        /// <summary>
        /// Write the output data to the device.
        /// </summary>
        ///
        /// <param name="buf">The data to be written, please note the order of channel data should be same as the order of channel adding.</param>
        ///
        /// <param name="timeout">The wait time before the data is written.</param>
        public void WriteData(double[] buf, int timeout = 10000)
        {
            int result = 0;
            uint samplesWritten = 0;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            // The buffer length is the total value count across all channels, interleaved in
            // channel-adding order.
            result = VELROLINImport.VELROLIN_AO_WriteData(_device.Handle, buf, (uint)buf.Length, timeout, out samplesWritten);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Write a point in single mode.
        /// </summary>
        ///
        /// <param name="writeValues">The point to be written, please note the order of channel data should be same as the order of channel adding.
        /// eg, 2 channels are added, first is channel 1,second is channel 0,then the order of  [ch1,ch0] should be kept
        /// while writing single point.</param>
        public void WriteSinglePoint(double[] writeValues)
        {
            int result = 0;
            // Extra values beyond the channel count are ignored. Too few values is an error.
            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            //  for finite mode  ,it can write single point after the ao  task is started.
            if (_aoStarted)
            {
                // A channel argument of -1 writes one value to every enabled channel at once.
                result = VELROLINImport.VELROLIN_AO_WriteSinglePoint(_device.Handle, writeValues, -1);
                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }
            }
            else
            {
                // Before Start the values are only buffered. Start then writes them if the mode is
                // Single.
                for (int i = 0; i < Channels.Count; ++i)
                {
                    _aoWriteSinglePoint[i] = writeValues[i];
                }
            }
        }

       
        /// <summary>
        /// Write a single point to one output channel.
        /// </summary>
        ///
        /// <param name="writeValue">single value to be written.</param>
        ///
        /// <param name="channel">The channel num for the given writeValue,range 0~1.</param>
        public void WriteSinglePoint(double writeValue, int channel)
        {
            int result = 0;
            // The lookup maps a channel ID to its position in the adding order, and that position
            // is the slot used in the buffered point.
            int index = Channels.FindIndex(t => t.ChannelID == channel);
            
            if (index >= 0)
            {
                //  for finite mode  ,it can write single point after the ao  task is started.
                if (_aoStarted)
                {
                    // While running, only the named channel is updated. The value goes straight to
                    // the device.
                    result = VELROLINImport.VELROLIN_AO_WriteSinglePoint(_device.Handle,
                                                                           new double[]{ writeValue},
                                                                           channel);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                    }
                }
                else
                {
                    _aoWriteSinglePoint[index] = writeValue;
                    return;
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid。");
            }
        }

        /// <summary>
        /// 用于轮询模式。本函数在50ns后关闭AO硬件缓冲区。
        /// </summary>
        ///
        /// <param name="timeout">传入等待时间。</param>
        ///
        /// <returns>Ture 成功。或则false ，未成功。</returns>
        public bool WaitUntilDone(int timeout = 10000)
        {
            int result = 0;
            byte isDone = 0;
            result = VELROLINImport.VELROLIN_AO_WaitUntilDone(_device.Handle, out isDone, timeout);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            // This returns true only when the device reports exactly 1. A timeout with no error
            // returns false rather than throwing.
            return isDone == 1;
        }

        /// <summary>
        /// Start the task.
        /// </summary>
        public void Start()
        {
            int result = 0;
            // A second Start is a logged no-op, so configuration changed after the first Start is
            // not applied.
            if (_aoStarted)
            {
                JYLog.Print(JYLogLevel.DEBUG, "AO已经启动，忽略Start的调用");
                return;
            }
            // Configuration is sent in a fixed order: channels, mode, rate, clock, finite samples,
            // trigger, calibration, then completion state. The first failure throws, and the task
            // stays not started.
            result = ConfigChannel();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = ConfigMode();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = ConfigUpdateRate();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = ConfigClock();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = ConfigFiniteSamples();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = ConfigTrigger();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }

            // The byte passed is 1 when GetAOCalibrationState returns true and 0 otherwise.
            result = VELROLINImport.VELROLIN_AO_DisableCalibration(_device.Handle,
                (byte)((VELROLINMiscellaneous.GetAOCalibrationState(_device)) ? 1 : 0));
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = VELROLINImport.VELROLIN_AO_SetOutputCompleteState(_device.Handle, (int)CompleteState);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }

            //in single mode, need write a point firstly before calling start.
            if(Mode == AOMode.Single)
            {
                // In Single mode, the point buffered by WriteSinglePoint is pushed before the
                // device starts, so output begins at that value.
                result = VELROLINImport.VELROLIN_AO_WriteSinglePoint(_device.Handle, _aoWriteSinglePoint, -1);
                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }
            }
            // Signal routes are programmed last, just before the device start.
            SignalExport.Arm();

            result = VELROLINImport.VELROLIN_AO_Start(_device.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            // This is set only after every step above has succeeded.
            _aoStarted = true;
        }

        /// <summary>
        /// send a software trigger signal to device
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = 0;
            // When the task is not started, this call does nothing and does not throw.
            if (_aoStarted)
            {
                result = VELROLINImport.VELROLIN_AO_SendSoftTrigger(_device.Handle);
                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }
            }
        }

        /// <summary>
        /// Stop the task.
        /// </summary>
        public void Stop()
        {
            int result = 0;
            // The flag is cleared and the routes are undone before the device stop call, so both
            // happen even if that call fails. Stop also runs when the task was never started.
            _aoStarted = false;
            SignalExport.Reset();
            result = VELROLINImport.VELROLIN_AO_Stop(_device.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Deconstructor
        /// </summary>
        ~VELROLINAOTask()
        {
            JYLog.Print("deconstructror calling...");
        }

        /// <summary>
        /// write channel num to device
        /// </summary>
        private int ConfigChannel()
        {
            int result = 0;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }
            // The array is reallocated only when the channel count changes.
            if (channels == null || channels.Length != Channels.Count)
            {
                channels = new char[Channels.Count];
            }
            for (int i = 0; i < Channels.Count; ++i)
            {
                // Each channel ID is narrowed to a char. The list order becomes the hardware
                // channel order.
                channels[i] = (char)Channels[i].ChannelID;
            }
            result = VELROLINImport.VELROLIN_AO_EnableChannel(_device.Handle, (uint)Channels.Count, channels);
            return result;
        }

        /// <summary>
        /// write clock info to device
        /// </summary>
        private int ConfigClock()
        {
            // The external expected rate is always sent, even when the source is Internal.
            return VELROLINImport.VELROLIN_AO_SetSampleClock(_device.Handle,
                                                              (int)SampleClock.Source,
                                                              SampleClock.External.ExpectedRate);
        }

        /// <summary>
        /// write update rate to device
        /// </summary>
        private int ConfigUpdateRate()
        {
            // The rate the device adopts is returned through the out value but not kept. The
            // UpdateRate getter computes its own value from the board clock.
            return VELROLINImport.VELROLIN_AO_SetUpdateRate(_device.Handle,
                                                              _adjustedUpdateRate,
                                                              out _);
        }

        /// <summary>
        /// write work mode to device
        /// </summary>
        private int ConfigMode()
        {
            return VELROLINImport.VELROLIN_AO_SetMode(_device.Handle, (uint)Mode);
        }

        /// <summary>
        /// write samples to update only used for finite mode
        /// </summary>
        private int ConfigFiniteSamples()
        {
            // The sample count is sent in every mode, even though only finite mode uses it.
            return VELROLINImport.VELROLIN_AO_SetSamplesToUpdate(_device.Handle, (uint)SamplesToUpdate);
        }
        
        /// <summary>
        /// write trigger mode to device
        /// </summary>
        private int ConfigTrigger()
        {
            int result = 0;
            // The digital edge and source are sent only for a Digital trigger.
            result = VELROLINImport.VELROLIN_AO_SetStartTriggerType(_device.Handle, (int)Trigger.Type);

            if (Trigger.Type == AOTriggerType.Digital)
            {
                // Both return codes are ORed together, so a nonzero result means at least one call
                // failed. That combined value is what gets looked up as the error code.
                result |= VELROLINImport.VELROLIN_AO_SetDigitalStartTrigger(_device.Handle,
                                                                                (int)Trigger.Digital.Edge,
                                                                                (int)Trigger.Digital.Source);
            }
            return result;
        }

        /// <summary>
        /// scale the values.
        /// </summary>
        private double ScaleValue(double lowRegion, double highRegion)
        {
            return 10.0;
        }
    }

    #region Sucessive class

    /// <summary>
    /// The class describes the basic operation element of AO.
    /// </summary>
    public sealed class AOChannel
    {
        /// <summary>
        /// channel id for output
        /// </summary>
        public int ChannelID { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// 
        /// <param name="channelID">The channel to be output.</param>
        internal AOChannel(int channelID)
        {
            // Channel IDs are range-checked by the task before this constructor is called, not
            // here.
            ChannelID = channelID;      
        }
    }
    #endregion

    #region Time clock class

    /// <summary>
    /// The class to provide clock configuration wrapper.
    /// </summary>
    public class AOSampleClock
    {
        /// <summary>
        /// Indicate which clock source to use.
        /// </summary>
        public AOSampleClockSource Source { get; set; }

        /// <summary>
        /// External clock.
        /// </summary>
        public AOExternalSampleClock External { get; set; }

        internal AOSampleClock()
        {
            // The defaults are the internal clock and an external rate of 10000.0 that is used
            // only if the source is switched to external.
            Source = AOSampleClockSource.Internal;
            External = new AOExternalSampleClock();
        }
    }

    /// <summary>
    /// The class to provide external clock configuration wrapper.
    /// </summary>
    public class AOExternalSampleClock
    {
        /// <summary>
        /// The expected rate of external clock.
        /// </summary>
        public double ExpectedRate { get; set; }

        internal AOExternalSampleClock()
        {
            ExpectedRate = 10000.0;
        }
    }
    #endregion

    #region Trigger class

    /// <summary>
    /// The class to describe the work mode of trigger.
    /// </summary>
    public sealed class AOTrigger
    {
        /// <summary>
        /// The mode of trigger action.
        /// </summary>
        public AOTriggerType Type { get; set; }

        /// <summary>
        /// While the action of trggering is by event,need a digital action to achieve it.
        /// </summary>
        public AODigitalTrigger Digital { get; set; }
    
        internal AOTrigger(AOTriggerType type = AOTriggerType.Immediate)
        {
            // The digital settings always exist, defaulting to a rising edge on DIO_0, so they can
            // be read whichever trigger type is chosen.
            Digital = new AODigitalTrigger(AODigitalTriggerEdge.Rising);
            Type = type;
        }
    }

    /// <summary>
    /// The class help user to define how to trigger the ao task by digital signal.
    /// </summary>
    public sealed class AODigitalTrigger
    {
        /// <summary>
        /// The source of digital.
        /// </summary>
        public AODigitalTriggerSource Source { get; set; }

        /// <summary>
        /// The edge of digital signal(rising,or falling).
        /// </summary>
        public AODigitalTriggerEdge Edge { get; set; }

        internal AODigitalTrigger(AODigitalTriggerEdge edge = AODigitalTriggerEdge.Rising)
        {
            Source = AODigitalTriggerSource.DIO_0;
            Edge = edge;        
        }
    }
    #endregion

    #region Export class
    /// <summary>
    /// The class describes the single signal export on the ao task,
    /// </summary>
    public class AOSignalExport
    {

        /// <summary>
        /// store the destination where the signal source is exported to.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination
        {
            get;
            private set;
        }

        private readonly VELROLINDevice _device;

        /// <summary>
        /// add the destination where the signal source is exported to.
        /// </summary>
        public void Add(AOSignalExportSource source, SignalExportDestination destination)
        {
            // A destination can carry only one AO signal, and a second route to the same pin is
            // rejected.
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
            }
            Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// add the destinations where the signal sources  are exported to.
        /// </summary>
        public void Add(AOSignalExportSource source, List<SignalExportDestination> destinations)
        {
            // A duplicate part-way through the list throws after the earlier destinations have
            // already been stored.
            for (int i = 0; i < destinations.Count; ++i)
            {
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                        string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[i]), Destination[destinations[i]]));
                }
                Destination.Add(destinations[i], source.ToString());
            }
        }

        /// <summary>
        /// clear the given destination which is exported for the given signal.
        /// </summary>
        public void Clear(SignalExportDestination destination)
        {
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }
            AOSignalExportSource source;
            // The source is stored by name. An entry whose name does not parse is removed without
            // any hardware call.
            if (Enum.TryParse(Destination[destination], out source))
            {
                if (source == AOSignalExportSource.StartTrigger)
                {
                    // For the trigger, -1 clears its export. For the sample clock, 0 disables its
                    // export.
                    int res = VELROLINImport.VELROLIN_AO_ExportTriggerSignal(_device.Handle, -1);//-1 for clear the export destination.
                    if (res != 0)
                    {
                        throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                    }
                }
                else
                {
                    int res = VELROLINImport.VELROLIN_AO_ExportSampleClock(_device.Handle, 0);
                    if (res != 0)
                    {
                        throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                    }
                }
            }
            // The entry is removed only after the hardware call succeeds.
            Destination.Remove(destination);
        }

        /// <summary>
        /// clear all the signal export.
        /// </summary>
        public void ClearAll()
        {
            // All routes are undone on the device before the table is emptied. If a call fails,
            // the exception leaves the table intact.
            foreach (SignalExportDestination destination in Destination.Keys)
            {
                AOSignalExportSource source;
                if (Enum.TryParse(Destination[destination], out source))
                {
                    if (source == AOSignalExportSource.StartTrigger)
                    {
                        int res = VELROLINImport.VELROLIN_AO_ExportTriggerSignal(_device.Handle, -1);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                    else
                    {
                        int res = VELROLINImport.VELROLIN_AO_ExportSampleClock(_device.Handle, 0);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                }
            }
            Destination.Clear();
        }


        /// <summary>
        /// config signal export before start AO
        /// </summary>
        internal void Arm()
        {
            // Recorded routes reach the hardware only here, which Start calls just before the
            // device start.
            foreach (SignalExportDestination destination in Destination.Keys)
            {
                AOSignalExportSource source;
                if (Enum.TryParse(Destination[destination], out source))
                {
                    if (source == AOSignalExportSource.StartTrigger)
                    {
                        int res = VELROLINImport.VELROLIN_AO_ExportTriggerSignal(_device.Handle, (int)destination);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                    else
                    {
                        // The AO sample clock can only go to DIO_14. Any other destination is
                        // rejected at arm time.
                        if (destination != SignalExportDestination.DIO_14)
                        {
                            throw new Exception("AO Sample Clock must be export to DIO_14)");
                        }
                        int res = VELROLINImport.VELROLIN_AO_ExportSampleClock(_device.Handle, 1);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// reset once the AO task stopped
        /// </summary>
        internal void Reset()
        {
            // Stop calls this, so all routes are undone and forgotten. They must be added again
            // before the next Start.
            foreach (SignalExportDestination destination in Destination.Keys)
            {
                AOSignalExportSource source;
                if (Enum.TryParse(Destination[destination], out source))
                {
                    if (source == AOSignalExportSource.StartTrigger)
                    {
                        int res = VELROLINImport.VELROLIN_AO_ExportTriggerSignal(_device.Handle, -1);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                    else
                    {
                        int res = VELROLINImport.VELROLIN_AO_ExportSampleClock(_device.Handle, 0);
                        if (res != 0)
                        {
                            throw new JYDriverException(res, JYError.GetErrorCodeMessage(res));
                        }
                    }
                }
            }
            Destination.Clear();
        }

        /// <summary>
        /// class constructor
        /// </summary>
        internal AOSignalExport(VELROLINDevice device)
        {
            _device = device;
            Destination = new Dictionary<SignalExportDestination, string> { };
            
        }
    }
    #endregion
}

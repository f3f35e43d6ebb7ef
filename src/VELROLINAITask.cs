using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace VELROLIN
{
    /// <summary>
    /// Analog-input task for one device. Configure channels, rate, mode, clock and trigger, then
    /// call Start; channel changes are refused while the task is started. In Record mode a
    /// background thread copies samples to a binary file and keeps recent blocks for preview.
    /// </summary>
    public sealed class VELROLINAITask
    {
        AIRecord _record = new AIRecord();
        VELROLINDevice _device;
        bool _aiStarted;
        int _mode;
        double _actualSampleRate;
        ulong _recordDataLength;     //需要存储的点数
        ulong _writtenDataLength;        //已经存储的点数
        bool _recording;
       
        CircularBuffer<double> _circularBuffer;	
        Thread _thdWriteDataFile;       //存储线程

        FileStream _fs;
        BinaryWriter _wt;
        int _recordBlockSize;
        JYDriverThreadExceptionManager _threadException;

        byte[] channels;
        double[] lowRegion;
        double[] highRegion;
        GCHandle handle;
        IntPtr arrayAddress = IntPtr.Zero;

        public AIRecord Record
        {
            get { return (_record); }
        }
        public VELROLINAITask()
        {
            // Opens device index 0. A null instance means the device could not be opened, and the
            // task is never built.
            _device =  VELROLINDevice.GetInstance(0);
            if (this._device == null)
            {
               throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }
            Channels = new List<AIChannel>();
            // Init must run after Channels is created and after _device is set, because
            // SignalExport is built from the device handle.
            this.Init();
        }

        public VELROLINAITask(string boardName)
        {
            _device = VELROLINDevice.GetInstance(boardName);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed,  "OpenDeviceFailed。");
            }
            Channels = new List<AIChannel>();
            this.Init();
        }

        void Init()
        {
            // SampleRate validation runs here against the device maximum, so these defaults must
            // stay within range.
            SamplesToAcquire = 1000;                                //默认采集1000个样点
            SampleRate = 10000;                                     //默认采集频率 10k
            Mode = AIMode.Single;                                   //默认单次采集
            SampleClock = new AISampleClock();
            Trigger = new AITrigger(AITriggerType.Immediate);       //触发类型：立刻触发
            _bandwidth = AIBandwidth._80KHz;                        //频宽 80kHz
            SignalExport = new AISignalExport(_device);
            _threadException = new JYDriverThreadExceptionManager();
        }

        /// <summary>
        /// The list including all added channels.
        /// </summary>
        public List<AIChannel> Channels { get; }

        /// <summary>
        /// Gets or sets the mode in which to acquire data.
        /// </summary>
        public AIMode Mode { get; set; }

        double _adjustedSampleRate;
        /// <summary>
        /// Gets or sets the rate at which to acquire samples.
        /// </summary>
        public double SampleRate
        {
            get {
                // The reported rate is the board clock divided by a whole divisor. For example, a
                // 1,000,000 clock and a requested 30,000 gives floor(33.33)=33 and a reported
                // 30303.03. This is the value Record mode uses to size its buffers, not the
                // requested value.
                uint divisor = (uint)Math.Floor(_device.BoardClockRate / this._adjustedSampleRate);
                return _device.BoardClockRate / divisor;
            }
            set {
                // The value is checked before it is stored, so a refused rate leaves the rate
                // before it.
                if (value <= 0 ||
                    value > _device.MaxSampleRateSingleChannel)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "SampleRate invalid");
                }
                this._adjustedSampleRate = value;
            }
        }
     
        int _samplesToAcquire;
        public int SamplesToAcquire { get { return _samplesToAcquire; } set { this._samplesToAcquire = value; } }

        public int BufLenInSamples
        {
            get
            {
                if (this.Channels.Count > 0)
                {
                    // A fixed total of 5242880 samples is split evenly across channels. For
                    // example, 4 channels gives 1310720 per channel. Zero channels would divide by
                    // zero, so it throws instead.
                    return 5242880 / this.Channels.Count;
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded");
                }
            }
        }

        public ulong AvailableSamples
        {
            get
            {
                // The device is queried only while started. Otherwise the result is 0, which makes
                // the record loop wait.
                if (_aiStarted)
                {
                    _result = VELROLINImport.VELROLIN_AI_CheckBufferStatus(_device.Handle, ref this._availableSamples,
                        ref this._transferedSamples, ref this._overrun);
                    if (_result != 0)
                    {
                        throw new JYDriverException(_result, JYError.GetErrorCodeMessage(_result));
                    }

                    // An overrun is reported as an exception even when the status call itself
                    // succeeded. In Record mode this is thrown on the writer thread.
                    if (_overrun)
                    {                       
                        throw new JYDriverException(JYDriverExceptionPublic.BufferDataOverflow,"BufferDataOverflow");
                    }

                    return (this._availableSamples);
                }
                return 0;
            }
        }

        int _result;
        uint _availableSamples;
        ulong _transferedSamples;
        bool _overrun;
        public ulong TransferedSamples
        {
            get
            {
                // Unlike AvailableSamples, this ignores the status result and the overrun flag and
                // returns whatever the last query left.
                if (_aiStarted)
                {                 
                    _result = VELROLINImport.VELROLIN_AI_CheckBufferStatus(_device.Handle, ref this._availableSamples,
                          ref this._transferedSamples, ref this._overrun);
                    return (this._transferedSamples);
                }
                return 0;
            }
        }

        public AISampleClock SampleClock { get; set; }
        public AITrigger Trigger { get; set; }
        AIBandwidth _bandwidth;
        public AIBandwidth Bandwidth
        {
            get { return _bandwidth; }
            set { this._bandwidth = value; }
        }
        public AISignalExport SignalExport { get; set; }

        public VELROLINDevice Device
        {
            get
            {
                return _device;
            }
        }




        public void AddChannel(int chnId, double rangeLow = -10.0, double rangeHigh = 10.0)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            //indicates that all channels are added
            if (chnId == -1)
            {
                Channels.Clear();
                for (int i = 0; i < this._device.SEChannelCount; i++)
                {
                    Channels.Add(new AIChannel(i, rangeLow, rangeHigh));
                }
                return;
            }
            if (chnId < 0 || chnId >= this._device.SEChannelCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }

            // Duplicate ids are not rejected, and the list order becomes the channel order sent to
            // the device.
            Channels.Add(new AIChannel(chnId, rangeLow, rangeHigh));
        }

        /// <summary>
        /// Adds an analog input channel to the task.
        /// </summary>
        /// <param name="chnsId">all channel id</param>
        public void AddChannel( Int32[] chnsId, double rangeLow = -10.0, double rangeHigh = 10.0)
        {
            if (_aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            // Ids are validated one at a time, so an invalid id part way through leaves the
            // earlier ids already added.
            foreach (var chnId in chnsId)
            {
                if (chnId < 0 || chnId >= this._device.SEChannelCount)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }

                Channels.Add(new AIChannel(chnId, rangeLow, rangeHigh));
            }
        }

        /// <summary>
        /// Adds an analog input channel to the task.
        /// </summary>
        /// <param name="chnsId">all channel id</param>
        public void AddChannel(Int32[] chnsId, double[] rangeLow, double[] rangeHigh)
        {
            if (_aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            for (int i = 0; i < chnsId.Length; i++)
            {
                if (chnsId[i] < 0 || chnsId[i] >= this._device.SEChannelCount)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }

                // rangeLow and rangeHigh are indexed by chnsId's positions, so they must be at
                // least as long as chnsId.
                Channels.Add(new AIChannel(chnsId[i], rangeLow[i], rangeHigh[i]));
            }
        }

        /// <summary>
        /// Removes an analog input channel from the task.
        /// </summary>
        /// <param name="channel"></param>
        public void RemoveChannel(int chnId)
        {
            if (_aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            // The id -1 clears every channel. Otherwise only the first entry with a matching id is
            // removed.
            if (chnId == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
                return;
            }
            int index = Channels.FindIndex(t => t.ChannelID == chnId);
            if (index >= 0)
            {
                Channels.RemoveAt(index);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid。");
            }
        }

        /// <summary>
        /// Acquires multiple samples from each channel in the task.
        /// </summary>
        /// <param name="buf">The buffer in which to place the acquired samples.</param>
        /// <param name="samplesPerChannel">
        /// The number of samples, per channel, to acquire.  
        /// If you supply -1, all acquired samples in the engine buffer are read. 
        /// </param>
        /// <param name="timeout"> The amount of time, in milliseconds, to 
        /// wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns 
        /// successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it 
        /// read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>

        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            uint samplesRead = 0;

            // No buffer size or started check is done here. The caller must supply memory for
            // samplesPerChannel times the channel count of doubles.
            result = VELROLINImport.VELROLIN_AI_ReadData(_device.Handle, buf, (uint)samplesPerChannel, timeout, ref samplesRead);

            if (result != 0)
            {
                throw new JYDriverException(result,JYError.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Acquires multiple samples from each channel in the task.
        /// </summary>
        /// <param name="buf"> The buffer in which to place the acquired samples.</param>
        /// /// <param name="samplesPerChannel">The number of samples, per channel,to acquire.  
        ///  If you supply -1, all acquired samples in the engine buffer are read. 
        /// </param>
        /// <param name="timeout">The amount of time, in milliseconds,to wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            uint samplesRead = 0;

            // The check is on total elements, so [samples, channels] and [channels, samples]
            // shapes both pass when large enough.
            if (buf.Length < samplesPerChannel * this.Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (_aiStarted != true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            try
            {
                // The array is pinned so the native read can write through a stable address. The
                // finally block always frees the handle, even when the read throws.
                handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
                arrayAddress = handle.AddrOfPinnedObject();

                result = VELROLINImport.VELROLIN_AI_ReadData(_device.Handle, arrayAddress, (uint)samplesPerChannel, timeout, ref samplesRead);
                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }
            }
            finally
            {
                arrayAddress = IntPtr.Zero;
                handle.Free();
            }
        }

        public void ReadData(ref double[,] buf, int timeout = -1)
        {
            // Dimension 0 is taken as samples per channel, which assumes a [samples, channels]
            // layout.
            ReadData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// Acquires multiple samples from each channel in the task.
        /// </summary>
        /// <param name="buf"> The buffer in which to place the acquired samples.</param>
        /// /// <param name="samplesPerChannel">The number of samples, per channel,to acquire.  
        ///  If you supply -1, all acquired samples in the engine buffer are read. 
        /// </param>
        /// <param name="timeout">The amount of time, in milliseconds,to wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            uint samplesRead = 0;

            if (buf.Length < samplesPerChannel * this.Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (_aiStarted != true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            result = VELROLINImport.VELROLIN_AI_ReadData(_device.Handle, buf, (uint)samplesPerChannel, timeout, ref samplesRead);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
        }
        public void ReadData(ref double[] buf, int timeout = -1)
        {
            // Samples per channel is length divided by channel count, as in ReadRawData.
            ReadData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Acquires multiple raw samples from each channel in the task.
        /// </summary>
        /// <param name="buf"> The buffer in which to place the acquired samples.</param>
        /// /// <param name="samplesPerChannel">The number of samples, per channel,to acquire.  
        ///  If you supply -1, all acquired samples in the engine buffer are read. 
        /// </param>
        /// <param name="timeout">The amount of time, in milliseconds,to wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            uint samplesRead = 0;

            // Same contract as the IntPtr ReadData, except it fills 16-bit raw values.
            result = VELROLINImport.VELROLIN_AI_ReadRawData(_device.Handle, buf, (uint)samplesPerChannel, timeout, ref samplesRead);

            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Acquires multiple raw samples from each channel in the task.
        /// </summary>
        /// <param name="buf"> The buffer in which to place the acquired samples.</param>
        /// /// <param name="samplesPerChannel">The number of samples, per channel,to acquire.  
        ///  If you supply -1, all acquired samples in the engine buffer are read. 
        /// </param>
        /// <param name="timeout">The amount of time, in milliseconds,to wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>
        public void ReadRawData(ref Int16[,] buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            uint samplesRead = 0;

            if (buf.Length < samplesPerChannel * this.Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (this._aiStarted != true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            try
            {
                handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
                arrayAddress = handle.AddrOfPinnedObject();

                result = VELROLINImport.VELROLIN_AI_ReadRawData(this._device.Handle, arrayAddress, (uint)samplesPerChannel, timeout, ref samplesRead);
                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }
            }
            finally
            {
                arrayAddress = IntPtr.Zero;
                handle.Free();
            }
        }

        /// <summary>
        /// Acquires multiple raw samples from each channel in the task.
        /// </summary>
        /// <param name="buf"> The buffer in which to place the acquired samples.</param>
        /// <param name="timeout"> The amount of time, in milliseconds, to 
        /// wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns 
        /// successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it 
        /// read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>
        public void ReadRawData(ref Int16[,] buf, int timeout = -1)
        {
            if (this._aiStarted != true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// Acquires multiple raw samples from each channel in the task.
        /// </summary>
        /// <param name="buf"> The buffer in which to place the acquired samples.</param>
        /// /// <param name="samplesPerChannel">The number of samples, per channel,to acquire.  
        ///  If you supply -1, all acquired samples in the engine buffer are read. 
        /// </param>
        /// <param name="timeout">The amount of time, in milliseconds,to wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>
        public void ReadRawData(ref Int16[] buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            uint samplesRead = 0;

            if (buf.Length < samplesPerChannel * this.Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (_aiStarted != true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            result = VELROLINImport.VELROLIN_AI_ReadRawData(_device.Handle, buf, (uint)samplesPerChannel, timeout, ref samplesRead);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }

        }
        /// <summary>
        /// Acquires multiple raw samples from each channel in the task.
        /// </summary>
        /// <param name="buf"> The buffer in which to place the acquired samples.</param>
        /// <param name="timeout"> The amount of time, in milliseconds, to 
        /// wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns 
        /// successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it 
        /// read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>
        public void ReadRawData(ref Int16[] buf, int timeout = -1)
        {
            // Samples per channel is length divided by channel count. For example, 1000 elements
            // and 3 channels gives 333, and the remainder is left unused. Zero channels would
            // divide by zero.
            ReadRawData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Gets preview data from the record in the previous Seconds data.
        /// </summary>
        /// <param name="data">A two dimensional array in which to place the acquired samples.</param>
        /// <param name="timeout"> The amount of time, in milliseconds, to 
        /// wait for the function to acquire all requested samples.  
        /// If all requested samples are read, the function returns 
        /// successfully. If all requested samples are not read before the
        /// timeout elapses, the function either returns any samples it 
        /// read or returns an error if it did not read any samples.
        /// Each increment of timeout means wait for one second.
        /// </param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // Exceptions raised on the record writer thread are surfaced here on the caller's
            // thread first.
            _threadException.ReportThreadExceptions();
            if (this.Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.OnlySupportRecordMode, "OnlySupportRecordMode。");
            }

            if (this._aiStarted != true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            if(samplesPerChannel <= 0)
            { 
                 throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid。");
            }

            // The array must be at least [samplesPerChannel, channel count].
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}",
                    buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
           
			// samplesPerChannel times the channel count is dequeued. timeout is not used.
			_circularBuffer.Dequeue(ref buf, samplesPerChannel * Channels.Count);
        }

        public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
        {
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Gets preview data from the record in the previus Seconds data.
        /// </summary>
        /// <param name="data">A two dimensional array in which to place the acquired samples.</param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.OnlySupportRecordMode, "OnlySupportRecordMode。");
            }

            if (_aiStarted != true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid。");
            }

            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                JYLog.Print("GetRecordPreviewData:参数buf长度不足");

                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,  "InvalidUserDataBuffer。");
            }

            // As in the 2-D overload, samplesPerChannel times the channel count is taken from the
            // preview buffer.
            _circularBuffer.Dequeue(ref buf, samplesPerChannel * Channels.Count);
        }

        public void GetRecordPreviewData(ref double[] buf, int timeout = -1)
        {
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

       
        /// <summary>
        /// Reads one sample from each channel in a task, 
        /// converts it to a calibrated double floating-point 
        /// value, and returns all of the samples. 
        /// </summary>
        /// <param name="readValues">Read Values</param>
        public void ReadSinglePoint(ref double[] readValues)
        {
            int result = 0;
            // The driver fills one value per channel, so the array may be longer than the channel
            // count, but not shorter.
            if (readValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (this.Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }
            // In Single mode reads start the task on demand, so the first read also applies the
            // full configuration.
            if (this._aiStarted != true)
            {
                Start();
            }

            // The channel argument -1 asks for every enabled channel in one call.
            result = VELROLINImport.VELROLIN_AI_ReadSinglePoint(this._device.Handle, readValues, -1);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
        }


        /// <summary>
        /// Reads one sample from sepecified channel in a task, 
        /// converts it to a calibrated double floating-point 
        /// value, and returns imediately. 
        /// </summary>
        /// <param name="readValue">Read Value</param>
        public void ReadSinglePoint(ref double readValue,int channel)
        {
            int result = 0;
            double[] buffer = new double[1];

            if (this.Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }

            if (this._aiStarted != true)
            {
                Start();
            }

            // Only a channel already added to the task may be read. Otherwise nothing is read and
            // it throws.
            if (this.Channels.FindIndex(t => t.ChannelID == channel) >= 0)
            {
                result = VELROLINImport.VELROLIN_AI_ReadSinglePoint(_device.Handle, buffer, channel);

                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }
                readValue = buffer[0];
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid!");
            }
        }

        /// <summary>
        /// Reads one raw sample from each channel in a task and returns these samples.
        /// </summary>
        /// <param name="readValues">Read Values</param>
        public void ReadRawSinglePoint(ref Int16[] readValues)
        {
            int result = 0;
            if (readValues.Length < this.Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (this.Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }
            if (this._aiStarted != true)
            {
                Start();
            }
            result = VELROLINImport.VELROLIN_AI_ReadRawSinglePoint(this._device.Handle, readValues, -1);
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }

        }


        /// <summary>
        /// Reads one raw sample from each channel in a task and returns these samples.
        /// </summary>
        /// <param name="readValues">Read Values</param>
        public void ReadRawSinglePoint(ref Int16 readValue, int channel)
        {
            int result = 0;
            Int16[] buffer = new short[1];

            if (this.Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }

            if (this._aiStarted != true)
            {
                Start();
            }

            if (this.Channels.FindIndex(t => t.ChannelID == channel) >= 0)
            {
                result = VELROLINImport.VELROLIN_AI_ReadRawSinglePoint(_device.Handle, buffer, channel);

                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }

                readValue = buffer[0];
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid!");
            }
        }

        public void GetRecordStatus(out Double recordedLength, out Boolean recordDone)
        {
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OnlySupportRecordMode, "OnlySupportRecordMode");
            }
            // The total amount of data currently saved in the record file  
            recordedLength = this._writtenDataLength / this._adjustedSampleRate;
            recordDone = !this._recording;

            _threadException.ReportThreadExceptions();
        }

        public Boolean WaitUntilDone(int timeout = -1)
        {
            // Only a finite acquisition has an end: wait until all its samples are in or the
            // timeout (ms, -1 without limit) passes.
            if (Mode != AIMode.Finite)
            {
                return true;
            }
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (TransferedSamples < (ulong)SamplesToAcquire)
            {
                if (timeout >= 0 && watch.ElapsedMilliseconds >= timeout)
                {
                    return false;
                }
                Thread.Sleep(1);
            }
            return true;
        }
       
        /// <summary>
        /// Starts the task and returns. 
        /// </summary>
        public void Start()
        {
            int result = 0;
            // Every setting is pushed to the device in this order on each Start, so changes made
            // since the last Start take effect here.
            result = this.ConfigChannels();
            if( result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }

            result = this.ConfigBandwidth();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = this.ConfigMode();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            // ConfigClock may overwrite SampleRate with the external expected rate, so it must run
            // before ConfigSampleRate.
            result = this.ConfigClock();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = this.ConfigSampleRate();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = this.ConfigSampleToAcquire();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            result = this.ConfigTrigger();
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            // must set calibration before start
            result = VELROLINImport.VELROLIN_AI_DisableCalibration(this._device.Handle, (byte)(VELROLINMiscellaneous.GetAICalibrationState(_device) ? 1 : 0));
            if (result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }

            this.SignalExport.Arm();
            result = VELROLINImport.VELROLIN_AI_Start(this._device.Handle);
            if ( result != 0)
            {
                throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
            if (Mode == AIMode.Record)
            {
                // Preview capacity is one second of samples across all channels. Blocks are a
                // tenth of a second. For example, 10,000 Hz gives 1000-point blocks.
                _circularBuffer = new CircularBuffer<double>((int)SampleRate * Channels.Count);
                _recordBlockSize = (int)Math.Floor(SampleRate / 10);
                // The target length is in points per channel, which is rate times seconds. For
                // example, 10,000 Hz for 1 s gives 10,000 points.
                _recordDataLength = (ulong)(this.SampleRate * Record.Length);
                _writtenDataLength = 0;
                
                _threadException.ClearThreadExceptions();
                _thdWriteDataFile = new Thread(RecordThread);
                // The file must be open and _recording set to true before the thread starts, or
                // the loop would exit at once or write with no writer.
                this.CreateRecordFile();
                this._recording = true;
                _thdWriteDataFile.Start();
            }

            _aiStarted = true;
        }

        /// <summary>
        /// Sends a software trigger, which initiates a digital start 
        /// trigger on specified boards.  
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = 0;

            if (_aiStarted == true)
            {
                result = VELROLINImport.VELROLIN_AI_SendSoftTrigger(_device.Handle);
                if(result  < 0)
                   throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Stops the task and returns it to specified status.
        /// </summary>
        public void Stop()
        {
            int result = 0;


            SignalExport.Reset();

            // stop the write file thead
            if (this.Mode == AIMode.Record )
            {
                // Clearing this flag ends the writer loop. The thread closes the file itself when
                // the loop ends.
                this._recording = false;
                if (_thdWriteDataFile.IsAlive)
                {
                    //wait the thread to 30 seconds, if thread cannot done,we will kill it...
                    if (!_thdWriteDataFile.Join(30000)) 
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG,"WriteDataFile Thread Exit Abnormally...");
                    }
                }
            }
            // The device is stopped only if it was started, so Stop can be called repeatedly.
            if ( _aiStarted == true)
            {
                _aiStarted = false;

              
                result = VELROLINImport.VELROLIN_AI_Stop(this._device.Handle);
                if (result != 0)
                {
                    throw new JYDriverException(result, JYError.GetErrorCodeMessage(result));
                }
            }
        }

        ~VELROLINAITask()
        {
            
        }

        int ConfigChannels()
        {
            int result = 0;

            if (this.Channels.Count<= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }

            // The marshalling arrays are reused across Starts and are reallocated only when the
            // channel count changes.
            if (this.channels == null || this.channels.Length != this.Channels.Count)
            {
                this.channels = new byte[this.Channels.Count];
            }
            if (this.lowRegion == null || this.lowRegion.Length != this.Channels.Count)
            {
                this.lowRegion = new double[this.Channels.Count];
            }
            if (this.highRegion == null || this.highRegion.Length != this.Channels.Count)
            {
                this.highRegion = new double[this.Channels.Count];
            }

            for (int i = 0; i < this.Channels.Count; i++)
            {
                // Channel ids are cast to byte. Ids below SEChannelCount, as checked when channels
                // are added, pass through unchanged.
                this.channels[i] = (byte)this.Channels[i].ChannelID;
                this.lowRegion[i] = this.Channels[i].RangeLow;
                this.highRegion[i] = this.Channels[i].RangeHigh;
            }

            result = VELROLINImport.VELROLIN_AI_EnableChannel(this._device.Handle, (uint)this.Channels.Count,
                                  this.channels, this.lowRegion, this.highRegion);
            return result;
        }

     

        int ConfigBandwidth()
        {      
            return VELROLINImport.VELROLIN_AI_SetBandwidth(this._device.Handle, (int)_bandwidth);
        }

        int ConfigMode()
        {
            switch (this.Mode)
            {
                case AIMode.Continuous:
                    this._mode = VELROLINImport.VELROLIN_AI_Continuous;
                    break;
                // Modes map to the device codes 0 for finite, 1 for continuous and 2 for single.
                case AIMode.Record:     //Record mode actully is continuous mode
                    this._mode = VELROLINImport.VELROLIN_AI_Continuous;
                    break;
                case AIMode.Finite:
                    this._mode = VELROLINImport.VELROLIN_AI_Finite;
                    break;
                case AIMode.Single:
                    this._mode = VELROLINImport.VELROLIN_AI_Single;
                    break;
            }

            return VELROLINImport.VELROLIN_AI_SetMode(this._device.Handle, this._mode);
        }

        int ConfigClock()
        {
            if (this.SampleClock.Source == AISampleClockSource.External)
            {
                this.SampleRate = this.SampleClock.External.ExpectedRate;
            }

            return VELROLINImport.VELROLIN_AI_SetSampleClock(this._device.Handle, (int)this.SampleClock.Source,
                                       this.SampleClock.External.ExpectedRate);
        }

        int ConfigSampleRate()
        {
            return VELROLINImport.VELROLIN_AI_SetSampleRate(this._device.Handle, this._adjustedSampleRate, ref this._actualSampleRate);
        }

        int ConfigSampleToAcquire()
        {
            return VELROLINImport.VELROLIN_AI_SetSamplesToAcquire(this._device.Handle, (uint)this.SamplesToAcquire);
        }

        int ConfigTrigger()
        {
            int result = 0;
            result = VELROLINImport.VELROLIN_AI_SetStartTriggerType(this._device.Handle, (int)this.Trigger.Type);

            if (this.Trigger.Type == AITriggerType.Digital)
            {
                // The two results are combined with OR, so the result is nonzero if either call
                // failed. The exact error code can be lost.
                result |= VELROLINImport.VELROLIN_AI_SetDigitalStartTrigger(this._device.Handle,
                                          (int)this.Trigger.Digital.Edge, (int)this.Trigger.Digital.Source);
            }

            return result;
        }

        void ScaleData(int[] originalData, ref double[] scaleData)
        {
            for (int i = 0; i < originalData.Length; i++)
            {
                // Full-scale Int32 maps to 10.0. For example, Int32.MaxValue/2 gives about 5.0.
                scaleData[i] = originalData[i] / (double)Int32.MaxValue * 10.0;
            }
        }
        void ScaleData(int[,] originalData, ref double[,] scaleData)
        {
            for (int i = 0; i < originalData.GetLength(0); i++)
            {
                for (int j = 0; j < originalData.GetLength(1); j++)
                {
                    scaleData[i, j] = originalData[i, j] / (double)Int32.MaxValue * 10.0;
                }
            }
        }
        void WriteFileThread()
        {
            // One block holds interleaved samples for all channels, and each double takes 8 bytes
            // in the byte copy.
            double[] tmpdata = new double[this._recordBlockSize*Channels.Count];
            byte[] byteData = new byte[this._recordBlockSize * Channels.Count * 8];

            uint samplesRead = 0;
            int previewBlockCount = 0;




            while (this._recording)
            {

                if (this.Record.Mode == RecordMode.Finite)
                {
                    {
                        // Each read is made only when a full block is available, so every file
                        // write is a whole block.
                        if (this.AvailableSamples >= (ulong)this._recordBlockSize)
                        {
                            //读取数据
                            VELROLINImport.VELROLIN_AI_ReadData(this._device.Handle, tmpdata, (uint)this._recordBlockSize, 100,
                                                                      ref samplesRead);
                           
                            Buffer.BlockCopy(tmpdata, 0, byteData, 0, byteData.Length);

                           
                            //保存数据
                            if (this._recordDataLength - this._writtenDataLength >= (ulong)this._recordBlockSize)
                            {
                                this.WriteDataToFile(byteData, 0, byteData.Length);
                                this._writtenDataLength += (ulong)this._recordBlockSize;
                            }
                            else
                            {
                                // The final partial block is trimmed to the remaining points times
                                // the channels times 8 bytes. For example, 300 remaining points on
                                // 2 channels gives 4800 bytes.
                                this.WriteDataToFile(byteData, 0, (int)(this._recordDataLength - this._writtenDataLength) * this.Channels.Count * 8);
                                this._recording = false;
                                this._writtenDataLength = this._recordDataLength;
                            }

                            // get preview data
                            previewBlockCount++;
							_circularBuffer.Enqueue(tmpdata);
                        }
                        else
                        {
                            Thread.Sleep(50);//50ms ，采到的数据 不够时，等待50ms后再读取
                        }
                    }

                 
                }
                else //连续采样到文件
                {
                    if (this.AvailableSamples >= (ulong)this._recordBlockSize)
                    {
                        VELROLINImport.VELROLIN_AI_ReadData(_device.Handle, tmpdata, (uint)_recordBlockSize, 100,
                                                                  ref samplesRead);

                        Buffer.BlockCopy(tmpdata, 0, byteData, 0, byteData.Length);
                        WriteDataToFile(byteData, 0, byteData.Length);


                        this._writtenDataLength += (ulong)this._recordBlockSize;

                         //get preview data
						previewBlockCount++;
                        _circularBuffer.Enqueue(tmpdata);
                    }
                    else
                    {
                        Thread.Sleep(50);//50ms ，采到的数据 不够时，等待50ms后再读取
                    }
                }
                // After more than 10 blocks the preview buffer is emptied, so preview holds at
                // most about the last second of data.
                if (previewBlockCount > 10)
                {
                    previewBlockCount = 0;
                    // clear FIFO 's data
                    this._circularBuffer.Clear();
                }
            }
            // The file is closed on the writer thread after the loop ends, whether it stopped
            // itself or Stop ended it.
            this.CloseRecordFile();

            byteData = null;
            tmpdata = null;
            GC.Collect();
        }

        /// <summary>
        /// Runs WriteFileThread. An error that ends it is handed to the caller's thread, which
        /// raises it from GetRecordPreviewData or GetRecordStatus, and the file is closed all the
        /// same.
        /// </summary>
        void RecordThread()
        {
            try
            {
                WriteFileThread();
            }
            catch (Exception ex)
            {
                _threadException.SetThreadException(ex);
                CloseRecordFile();
            }
        }

        int CreateRecordFile()
        {
            // Create truncates an existing file, so a shorter recording leaves no old bytes behind.
            _fs = new FileStream(this.Record.FilePath, FileMode.Create);
            _wt = new BinaryWriter(_fs);
            return 0;
        }
        int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
            {
                throw new System.ArgumentException("data parameter cannot be null!");
            }

            this._wt.Write(data, index, count);

            return 0;
        }
        int CloseRecordFile()
        {
            this._wt.Close();
            this._fs.Close();
            return 0;
        }
    }
}

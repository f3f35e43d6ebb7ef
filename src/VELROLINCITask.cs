/*
 * Configures and runs one counter-input channel on a device, found either by slot 0 or by board
 * name, in one of six measurement modes chosen through Type. Construction resolves the device and
 * creates a settings object for each mode. Callers set Type and fill the matching settings object,
 * then call Start. Start turns those settings into a fixed sequence of driver calls, and all of
 * them must succeed before the channel runs. The ReadSinglePoint overloads then read either a
 * count or a measurement, and each overload accepts only its own modes; Stop halts the channel.
 */
using System;

namespace VELROLIN
{
    /// <summary>
    ///设备运行控制器
    /// </summary>
    public sealed class VELROLINCITask
    {
        /// <summary>
        /// 构造设备 0号slotnum
        /// </summary>
        /// <param name="channel"></param>
        public VELROLINCITask(int channel)
        {
            // Only the slot 0 device can be reached through this overload. A null instance means
            // the device could not be opened, so construction throws and no task exists without a
            // device.
            _device = VELROLINDevice.GetInstance(0);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }

            Init(channel);
        }
        /// <summary>
        /// 构造设备对象
        /// </summary>
        /// <param name="boardName"></param>
        /// <param name="channel"></param>
        public VELROLINCITask(string boardName, int channel)
        {
            // This works like the slot constructor, but the device is looked up by its alias name.
            // Only the exception message differs.
            _device = VELROLINDevice.GetInstance(boardName);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Device Inital Failed,Please Check Device AliasName or Device Driver。");
            }

            Init(channel);
        }
        private void Init(int channel)
        {
            // The channel number is cast to uint without a range check, so a negative value wraps
            // to a large number. That value is then passed as is to every driver call.
            _channelID = (uint)channel;
            // Edge counting is the default mode. A task started without setting Type counts edges
            // upward from InitialCount 0.
            _type = CIType.EdgeCounting;
            // Every settings object is created up front, whatever Type is. Callers can fill any of
            // them and switch Type later without null checks. None of the constructors shown keeps
            // the channel ID.
            EdgeCounting = new EdgeCounting(_channelID);
            QuadEncoder = new QuadEncoder(_channelID);
            FrequencyMeas = new FrequencyMeas(_channelID);
            PeriodMeas = new PeriodMeas(_channelID);
            PulseMeas = new PulseMeas(_channelID);
            TwoEdgeSeparation = new TwoEdgeSeparation(_channelID);
        }
        /// <summary>
        /// 采集测量类型,在属性设置之前，配置类型。CIType
        /// </summary>
        public CIType Type
        {
            get { return _type; }
            // Start and the read overloads read this value when they run. Changing it while the
            // channel runs does not reprogram the device, but the reads check the new value.
            set { _type = value; }
        }
        /// <summary>
        /// 边沙计数的参数设置
        /// </summary>
        public EdgeCounting EdgeCounting { get; set; }
        /// <summary>
        /// 频率测量
        /// </summary>
        public FrequencyMeas FrequencyMeas { get; set; }
        /// <summary>
        /// 周期测量
        /// </summary>
        public PeriodMeas PeriodMeas { get; set; }
        /// <summary>
        /// 脉冲测量任务
        /// </summary>
        public PulseMeas PulseMeas { get; set; }
        /// <summary>
        /// 两个脉冲
        /// </summary>
        public TwoEdgeSeparation TwoEdgeSeparation { get; set; }
        /// <summary>
        /// 正交编码
        /// </summary>
        public QuadEncoder QuadEncoder { get; set; }
        /// <summary>
        /// 当前设备
        /// </summary>
        public VELROLINDevice Device
        {
            // This is the device resolved at construction. The backing field is readonly, so it
            // stays the same for the task's lifetime.
            get { return _device; }
        }

        #region 驱动控制函数

        /// <summary>
        /// 开始任务
        /// </summary>
        public void Start()
        {
            // count and direction stay 0 for every mode except edge counting and the quadrature
            // encoder, so those modes start from a zero count.
            int error = 0;
            int count = 0;
            int direction = 0;
            // cntType receives the driver's counter-type code, taken from CounterConst.
            int cntType = 0;
            //设置测量类型
            switch (Type)
            {
                // Edge counting is the only mode that sends a direction. InitialCount and
                // Direction are read only at this point, so changes made after Start need another
                // Start.
                case CIType.EdgeCounting: cntType = (int)CounterConst.EdgeCounting; count = EdgeCounting.InitialCount; direction = (int)EdgeCounting.Direction; break;
                case CIType.Frequency: cntType = (int)CounterConst.Frequency; break;
                // Period programs the same counter type as Frequency. The two modes differ only in
                // which output of the measurement read ReadSinglePoint returns.
                case CIType.Period: cntType = (int)CounterConst.Frequency; break;
                case CIType.Pulse: cntType = (int)CounterConst.Pulse; break;
                case CIType.TwoEdgeSeparation: cntType = (int)CounterConst.TwoPulse; break;
                case CIType.QuadEncoder:
                    {
                        switch (QuadEncoder.EncodingType)
                        {
                            case QuadEncodingType.X2: cntType = (int)CounterConst.QuadratureX2; break;
                            case QuadEncodingType.X4: cntType = (int)CounterConst.QuadratureX4; break;
                            // An encoding type other than X2 or X4 falls back to X2 and does not
                            // throw.
                            default:
                                cntType = (int)CounterConst.QuadratureX2; break;
                        }
                        // The quadrature encoder sends its own InitialCount, but direction stays
                        // 0.
                        count = QuadEncoder.InitialCount;
                        break;
                    }
                // Any other Type value is treated as edge counting. Unlike the EdgeCounting case,
                // count and direction stay 0 here.
                default: cntType = (int)CounterConst.EdgeCounting; break;
            }

            // The counter type is set first, and the calls after it configure that mode. Each
            // driver call returns 0 on success. Any other code stops Start with an exception
            // before VELROLIN_CI_Start is reached, and _isStart stays false.
            error = VELROLINImport.VELROLIN_CI_SetCounterType(_device.Handle, _channelID, cntType);//设备工作模式设置
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }

            // The Z reload flag from QuadEncoder is sent in every mode, not only for the encoder.
            // Its default is false, so the other modes normally send 0.
            error = VELROLINImport.VELROLIN_CI_SetZReloadEnabled(_device.Handle, _channelID, Convert.ToByte(QuadEncoder.ZReloadEnabled));
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }

            //设置初始值，和计数方向
            error = VELROLINImport.VELROLIN_CI_SetCounterParamet(_device.Handle, _channelID, count, direction);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
            // Pause and the count event are configured only when the resolved counter type is edge
            // counting. This includes the default fallback case.
            if (cntType == (int)CounterConst.EdgeCounting)//在边沿计数模式下
            {
                // A polarity of None turns the pause trigger off. The polarity value is still sent
                // alongside the off flag.
                bool isUsing = EdgeCounting.Pause.ActivePolarity != LevelPolarity.None;
                error = VELROLINImport.VELROLIN_CI_SetPauseTriggerLevel(_device.Handle, _channelID, Convert.ToByte(isUsing), (int)EdgeCounting.Pause.ActivePolarity);//设备暂停触发，暂停之后，计数不会改变
                if (0 != error)
                {
                    throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
                }
                // The idle level and the threshold come from OutEvent. With the default threshold
                // of uint.MaxValue, the count must reach 4294967295 before the event fires.
                error = VELROLINImport.VELROLIN_CI_SetEdgeCountEvent(_device.Handle, _channelID, (int)EdgeCounting.OutEvent.IdleState, EdgeCounting.OutEvent.Threshold);//当设置计数事件时，计数值达到阈值，则会产生此事件，一般用于软件模拟的多通道中断的控制上
                if (0 != error)
                {
                    throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
                }
            }

            // The channel is started, and _isStart is set, only after every configuration call has
            // succeeded. The measurement reads require that flag.
            error = VELROLINImport.VELROLIN_CI_Start(_device.Handle, _channelID);//启动设备
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
            _isStart = true;
        }

        /// <summary>
        /// 停止任务
        /// </summary>
        public void Stop()
        {
            // _isStart is cleared before the driver call. Even if this stop throws, the
            // measurement overloads treat the task as stopped.
            _isStart = false;
            int error = 0;
            error = VELROLINImport.VELROLIN_CI_Stop(_device.Handle, _channelID);//停止设备
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
        }


        /// <summary>
        /// 单点采集
        /// </summary>
        ///  <param name="count">返回计数值，指定震荡缓冲区的要插入的位置</param>
        public void ReadSinglePoint(ref uint count)
        {
            int error = 0;
            // This overload returns the raw counter value for edge counting and the quadrature
            // encoder. Any other Type throws InvalidParameter.
            switch (Type)
            {
                case CIType.EdgeCounting:
                case CIType.QuadEncoder:
                    error = VELROLINImport.VELROLIN_CI_ReadSingleCountValue(_device.Handle, _channelID, out count);
                    if (0 != error)
                    {
                        throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "The current application type is not applicable to this method overload.");
            }
        }
        /// <summary>
        /// 单点采集的重载
        /// </summary>
        /// <param name="measurement"></param>
        /// <param name="timeout">超时时间- 时间 ms</param>
        public void ReadSinglePoint(ref double measurement,int timeout = 10000)
        {
            int error = 0;
            double measurement2 = 0;
            // Measurement reads require a started task. The driver call is given timeout in
            // milliseconds, 10000 by default.
            if (!_isStart)
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            switch (Type)
            {
                case CIType.Period:
                    // The driver returns two values. Period keeps the second one and Frequency
                    // keeps the first; the other value lands in measurement2 and is dropped.
                    error = VELROLINImport.VELROLIN_CI_ReadSingleMeasureValue(_device.Handle, _channelID, out measurement2, out measurement,timeout);
                    break;
                case CIType.Frequency:
                    error = VELROLINImport.VELROLIN_CI_ReadSingleMeasureValue(_device.Handle, _channelID, out measurement, out measurement2, timeout);
                    break;
                default:
                    error = VELROLINImport.VELROLIN_CI_ReadSingleMeasureValue(_device.Handle, _channelID, out measurement, out measurement2, timeout);
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "The current application type is not applicable to this method overload.");
            }
            // The driver error is checked after the switch, so both valid modes share one error
            // path.
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
        }
        /// <summary>
        /// 单点采集二个数据的
        /// </summary>
        /// <param name="measurement1"></param>
        /// <param name="measurement2"></param>
        /// <param name="timeout"></param>
        public void ReadSinglePoint(ref double measurement1, ref double measurement2, int timeout = 10000)
        {
            int error = 0;
            if (!_isStart)
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            
            switch (Type)
            {
                case CIType.TwoEdgeSeparation:
                case CIType.Pulse:
                    // Pulse and two-edge separation hand both driver values to the caller, in the
                    // order the driver returns them.
                    error = VELROLINImport.VELROLIN_CI_ReadSingleMeasureValue(_device.Handle, _channelID, out measurement1, out measurement2, timeout);
                    if (0 != error)
                    {
                        throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "The current application type is not applicable to this method overload.");
            }
        }
        #endregion

        #region field

        private CIType _type;

        private readonly VELROLINDevice _device;
        /// <summary>
        /// This is the channel number as a uint, sent with every driver call.
        /// </summary>
        private uint _channelID;
        /// <summary>
        /// This flag is set only by a fully successful Start and cleared by Stop. It gates both
        /// measurement overloads.
        /// </summary>
        private bool _isStart;
        #endregion
    }

    /// <summary>
    /// 边沿测量参数
    /// </summary>
    public sealed class EdgeCounting
    {

        #region constructor
        internal EdgeCounting(uint channelID)
        {
            // The defaults count upward from 0, with the pause trigger off and the event threshold
            // at uint.MaxValue. The channelID argument is not stored.
            InitialCount = 0;
            Direction = CountDirection.Up;
            Pause = new PauseTrigger();
            OutEvent = new EdgeCountingOutEvent();
        }
        #endregion

        #region property
        /// <summary>
        /// 计数器的初始计数值
        /// </summary>
        public int InitialCount { get; set; }
        /// <summary>
        /// 计数方向
        /// </summary>
        public CountDirection Direction { get; set; }
        /// <summary>
        /// 暂停触发设置
        /// </summary>
        public PauseTrigger Pause { get; set; }
        /// <summary>
        /// 计数事件输出,用于多通道采集
        /// </summary>
        public EdgeCountingOutEvent OutEvent { get; set; }
        #endregion
    }

    /// <summary>
    /// 计数的输出事件(用于软件模拟的同步采集输出事件)
    /// </summary>
    public class EdgeCountingOutEvent
    {
        #region constructor
        internal EdgeCountingOutEvent()
        {
            // These are the values Start sends when the caller changes nothing: a LowLevel idle
            // state and the largest possible threshold.
            IdleState = EdgeCntOunEvtIdleState.LowLevel;
            Threshold = uint.MaxValue;
        }
        #endregion
        #region property
        /// <summary>
        /// 空闲状态
        /// </summary>
        public EdgeCntOunEvtIdleState IdleState { get; set; } //空闲输出电平
        /// <summary>
        /// 计数阈值
        /// </summary>
        public uint Threshold { get; set; } //阈值
        #endregion
    }

    /// <summary>
    /// 暂停触发设置
    /// </summary>
    public sealed class PauseTrigger
    {

        #region constructor
        internal PauseTrigger()
        {
            // None means no pause trigger. Start turns it into an off flag for the driver.
            ActivePolarity = LevelPolarity.None;
        }
        #endregion

        #region property
        /// <summary>
        /// 暂停触发信号
        /// </summary>
        public LevelPolarity ActivePolarity { get; set; }

        #endregion

    }

    /// <summary>
    /// 频率测量参数
    /// </summary>
    public sealed class FrequencyMeas
    {

        #region constructor
        /// <summary>
        /// This holds no settings, because frequency mode needs only the counter type. Start reads
        /// nothing from it.
        /// </summary>
        internal FrequencyMeas(uint channelID)
        {
        }
        #endregion

    }

    /// <summary>
    /// 周期测量参数
    /// </summary>
    public sealed class PeriodMeas
    {

        #region constructor
        /// <summary>
        /// Like FrequencyMeas, this holds no settings. Period mode reuses the frequency counter
        /// type.
        /// </summary>
        internal PeriodMeas(uint channelID)
        {

        }
        #endregion

    }


    /// <summary>
    /// 数字脉冲参数设置
    /// </summary>
    public sealed class PulseMeas
    {
        #region constructor
        /// <summary>
        /// This holds no settings. Pulse mode sends only its counter type before the start call.
        /// </summary>
        internal PulseMeas(uint channelID)
        {
        }
        #endregion

    }

    /// <summary>
    /// 2个脉冲的参数设置
    /// </summary>
    public sealed class TwoEdgeSeparation
    {

        #region constructor

        internal TwoEdgeSeparation(uint channelID)
        {
        }
        #endregion
    }

    /// <summary>
    /// 正交编码参数
    /// </summary>
    public sealed class QuadEncoder
    {
        #region constructor
        internal QuadEncoder(uint channelID)
        {
            // The defaults are X2 encoding, no Z reload and an initial count of 0. Start reads all
            // three when Type is QuadEncoder, and reads ZReloadEnabled in every mode.
            ZReloadEnabled = false;
            EncodingType = QuadEncodingType.X2;
            InitialCount = 0;
        }
        #endregion

        #region property

        /// <summary>
        /// 2编码倍增
        /// </summary>
        public QuadEncodingType EncodingType { get; set; }

        /// <summary>
        /// 启用Z索引
        /// </summary>
        public bool ZReloadEnabled { get; set; }
        /// <summary>
        /// 初始计数
        /// </summary>
        public int InitialCount { get; set; }

        #endregion
    }

    /// <summary>
    /// 双脉冲发生器的参数
    /// </summary>
    public sealed class TwoPulseEncoder
    {

        #region constructor
        internal TwoPulseEncoder(uint channelID)
        {
            InitialCount = 0;
        }
        #endregion

        #region property
        /// <summary>
        /// 初始计数
        /// </summary>
        public int InitialCount { get; set; }

        #endregion
    }
}

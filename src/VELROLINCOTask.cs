/*
 * Drives one counter-output channel that emits a pulse train, on a device found by slot 0 or by
 * board name. A COPulse holds the pulse shape and a pulse count, and it is checked when built; the
 * shape is given as high and low ticks, as high and low times, or as frequency with duty cycle.
 * WriteSinglePoint stores the pulse, and also sends its timing to the device at once if the task
 * is running. Start needs a stored pulse and sends, in order, the pause trigger, the tick timing,
 * the count with the idle state, and then the start call. ToHighLowTick turns each pulse form into
 * high and low tick counts at the board clock rate.
 */
using System;

namespace VELROLIN
{
    /// <summary>
    ///设备运行控制器
    /// </summary>
    public sealed class VELROLINCOTask
    {

        /// <summary>
        /// 构造设备 0号slotnum
        /// </summary>
        /// <param name="channel">计数器编号，只能是0或1</param>
        public VELROLINCOTask(int channel)
        {
            // Without a device there is nothing to drive, so construction throws instead of
            // returning a task.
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
        /// <param name="channel">脉冲通道</param>
        public VELROLINCOTask(string boardName, int channel)
        {
            _device = VELROLINDevice.GetInstance(boardName);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Device Inital Failed,Please Check Device AliasName or Device Driver。");
            }

            Init(channel);
        }
        private void Init(int channel)
        {
            // The channel is cast to uint without a range check. The pause trigger starts as None,
            // so Start leaves it off unless the caller sets a polarity.
            _channelID = (uint)channel;
            Pause = new PauseTrigger();
        }

        /// <summary>
        /// 暂停设置
        /// </summary>
        public PauseTrigger Pause
        {
            get; set;
        }
        /// <summary>
        /// The idle state is sent to the driver as an int, and only Start sends it. Changing it
        /// while running has no effect until the next Start.
        /// </summary>
        private COIdleState _idleState;
        /// <summary>
        /// 空闲状态
        /// </summary>
        public COIdleState IdleState
        {
            get { return _idleState; }
            set { _idleState = value; }
        }
        /// <summary>
        /// 当前设备
        /// </summary>
        public VELROLINDevice Device
        {
            get { return _device; }
        }

        #region 驱动函数

        /// <summary>
        /// 单点写入数据
        /// </summary>
        /// <param name="pulse">要输出的脉冲信息</param>
        public void WriteSinglePoint(COPulse pulse)
        {
            int error = 0;
            // A null pulse is rejected whether or not the task is running. So _pulse only ever
            // holds a pulse that passed the COPulse constructor checks.
            if (pulse == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Parameter cannot be null.");
            }
            // While running, the new pulse goes to the device at once and is stored too, so a
            // later Start after Stop uses it.
            if (_isStart)
            {
                //任务开始之后方可实时更新脉冲信息
                uint highTicks = 0, lowTicks = 0;
                // The board clock is the tick rate used to turn times and frequency into ticks;
                // Start uses the same value.
                pulse.ToHighLowTick(_device.BoardClockRate, out highTicks, out lowTicks);
                // Only the timing is updated live, and the pulse count is not resent. A new Count
                // takes effect at the next Start.
                error = VELROLINImport.VELROLIN_CO_SetFrequency(_device.Handle, _channelID, highTicks, lowTicks);
                if (0 != error)
                {
                    // On failure the stored pulse is left as it was, because the exception skips
                    // the assignment below.
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, string.Format("Failed to update pulse parameters. Error code = {0}", error));
                }
                _pulse = pulse;
            }
            else
            {
                _pulse = pulse;
            }
        }

        private COPulse _pulse;


        /// <summary>
        /// 开始任务
        /// </summary>
        public void Start()
        {
            int error = 0;
            // With the pause trigger off, LowLevel is sent so that a real level goes to the driver;
            // Pause.ActivePolarity stays as the caller set it.
            bool isUsing = Pause.ActivePolarity != LevelPolarity.None;
            LevelPolarity polarity = isUsing ? Pause.ActivePolarity : LevelPolarity.LowLevel;
            // The pause trigger is configured before the pulse check below. A Start with no stored
            // pulse still sends this setting before it throws.
            error = VELROLINImport.VELROLIN_CO_SetPauseTriggerLevel(Device.Handle, _channelID, Convert.ToByte(isUsing), (int)polarity);//设备暂停触发，暂停之后，计数不会改变
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }

            uint highTicks = 0, lowTicks = 0;
            if (_pulse == null)
            {
                // WriteSinglePoint must run before Start; otherwise there is no timing or count to
                // send.
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "must be write pulse first");
            }

            _pulse.ToHighLowTick(_device.BoardClockRate, out highTicks, out lowTicks);
            //设置计数频率
            error = VELROLINImport.VELROLIN_CO_SetFrequency(_device.Handle, _channelID, highTicks, lowTicks);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }

            //设置计数个数
            error = VELROLINImport.VELROLIN_CO_SetCounterParamet(_device.Handle, _channelID, _pulse.Count, (int)_idleState);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }

            // This start call is the last step, and _isStart becomes true only after it. If any
            // step fails, WriteSinglePoint keeps storing the pulse instead of writing it live.
            error = VELROLINImport.VELROLIN_CO_Start(_device.Handle, _channelID);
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
            // Clearing _isStart first makes later WriteSinglePoint calls only store the pulse,
            // even if the driver stop fails.
            _isStart = false;
            int error = 0;
            error = VELROLINImport.VELROLIN_CO_Stop(_device.Handle, _channelID);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
        }


        /// <summary>
        /// 等待任务结束
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool WaitUntilDone(int timeout = 10000)
        {
            int error = 0;
            Byte stopped = 0;
            //BOOL32 Read Value
            error = VELROLINImport.VELROLIN_CO_WaitUntilDone(_device.Handle, _channelID, out stopped, timeout);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }

            // The driver fills a one-byte flag. Only 1 gives true, and any other value gives
            // false; a driver error throws instead.
            return (stopped == 1);
        }

        #endregion

        #region privated field
        private readonly VELROLINDevice _device;
        private uint _channelID;
        private bool _isStart;
        #endregion

    }

    /// <summary>
    /// 脉冲发生器配置
    /// </summary>
    public class COPulse
    {
        /// <summary>
        /// 根据上层传递参数确定脉冲参数
        /// </summary>
        /// <param name="type">应用类型</param>
        /// <param name="param1">一个高脉冲的参数</param>
        /// <param name="param2">一个低脉冲的参数</param>
        /// <param name="count">脉冲计数,-1为一直计数，只对LV--Single有效</param>
        public COPulse(COPulseType type, double param1, double param2, int count)
        {
            // Count must be -1, which IsCountUnlimited reads as unlimited, or at least 1. For
            // example, count 0 throws and count 5 passes.
            if (count != -1 && count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "The number of pulses must be equal to -1 or greater than 0 in Single mode.");
            }
            // Negative parameters are rejected for every type, since ToHighLowTick casts its
            // results to uint.
            if (param1 < 0 || param2 < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Pulse parameter cannot be less than 0.");
            }
            // For DutyCycleFrequency, param1 is the frequency, above 0, and param2 the duty cycle,
            // open between 0 and 1.
            if (type == COPulseType.DutyCycleFrequency)
            {
                if (param1 == 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Frequency must be greater than 0.");
                }
                if (param2 >= 1.0 || param2 <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Duty cycle must be greater than 0 and less than 1.");
                }
            }
            // The properties have private setters, so a pulse is fixed once built. A different
            // shape needs a new COPulse.
            Type = type;
            Param1 = param1;
            Param2 = param2;
            Count = count;
        }
        #region property
        /// <summary>
        /// 类型
        /// </summary>
        internal COPulseType Type { get; private set; }
        /// <summary>
        /// 根据事情情况返回不同的结果
        /// </summary>
        internal double Param1 { get; private set; }

        /// <summary>
        /// 根据事情情况返回不同的结果
        /// </summary>
        internal double Param2 { get; private set; }

        /// <summary>
        /// 脉冲计数
        /// </summary>
        internal int Count { get; private set; }

        /// <summary>
        /// 是否无限重复
        /// </summary>
        internal bool IsCountUnlimited
        {
            get { return Count == -1; }
        }

        /// <summary>
        /// timebase is the tick rate, and both task calls pass the board clock rate. Both outputs
        /// are tick counts for the high and low parts of one period.
        /// </summary>
        internal void ToHighLowTick(double timebase, out uint highTicks, out uint lowTicks)
        {
            switch (Type)
            {
                case COPulseType.HighLowTick:
                    // Param1 and Param2 are already tick counts, and the cast truncates toward
                    // zero, so 2.9 becomes 2.
                    highTicks = (uint)Param1;
                    lowTicks = (uint)Param2;
                    break;
                case COPulseType.HighLowTime:
                    // Each time is multiplied by the tick rate and rounded to the nearest tick.
                    // For example, a timebase of 1000000 and Param1 0.002 give 2000 high ticks.
                    highTicks = (uint)Math.Round(timebase * Param1);
                    lowTicks = (uint)Math.Round(timebase * Param2);
                    break;
                case COPulseType.DutyCycleFrequency:
                    // The period in ticks is timebase / Param1, and the high part is that period
                    // times the duty cycle. Low is the rounded period minus high, so the two add
                    // up to the rounded period. For example, timebase 1000000, 1000 Hz and duty
                    // 0.25 give a period of 1000, high 250 and low 750.
                    highTicks = (uint)Math.Round((timebase / Param1) * Param2);
                    lowTicks = (uint)Math.Round(timebase / Param1) - highTicks;
                    break;
                default:
                    highTicks = 0;
                    lowTicks = 0;
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Unsupported pulse type.");
            }
        }

        #endregion
    }
}

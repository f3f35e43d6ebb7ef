using System;
using System.Collections.Generic;

namespace VELROLIN
{
    /// <summary>
    /// 数字输入端口
    /// </summary>
    public sealed class VELROLINDITask
    {
        #region constructor

        /// <summary>
        /// 构造设备 0号slotnum
        /// </summary>
        public VELROLINDITask()
        {
            _device = VELROLINDevice.GetInstance(0);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            // The channel list starts empty. Start throws NoChannelAdded until at least one line
            // has been added.
            Channels = new List<DIChannel>();
        }
        /// <summary>
        /// 构造设备
        /// </summary>
        /// <param name="boardName"></param>
        public VELROLINDITask(string boardName)
        {
            _device = VELROLINDevice.GetInstance(boardName);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            Channels = new List<DIChannel>();
        }
        #endregion

        #region property
        /// <summary>
        /// 通道集合
        /// </summary>
        public List<DIChannel> Channels { get; }

        /// <summary>
        /// 当前设备
        /// </summary>
        public VELROLINDevice Device
        {
            get { return _device; }
        }

        #endregion

        #region 函数
        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="lineNum">通道编号</param>
        public void AddChannel(int lineNum)
        {
            // Valid values are -1 to 15. -1 replaces whatever was added with all 16 lines, in
            // order 0 to 15.
            if (lineNum < -1 || lineNum >= 16)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "ChannelNumberParameterInvalid");
            }
            if (lineNum == -1)
            {
                Channels.Clear();
                for (int i = 0, count = 16; i < count; i++)
                {
                    Channels.Add(new DIChannel(i));
                }
            }
            else
            {
                // Adding a line that is already present does nothing, so adding the same line
                // twice leaves one entry.
                if (Channels.FindIndex(t => t.LineNum == lineNum) >= 0)
                    return;
                Channels.Add(new DIChannel(lineNum));
            }
        }
        /// <summary>
        /// 添加数字输入通道
        /// </summary>
        /// <param name="linesNum">通道号</param>
        public void AddChannel(int[] linesNum)
        {
            // Entries are checked and added one at a time. An invalid value throws after the
            // earlier valid ones are already in Channels, and -1 is not accepted here.
            for (int i = 0; i < linesNum.Length; i++)
            {
                if (linesNum[i] < 0 || linesNum[i] >= 16)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "ChannelNumberParameterInvalid");
                }
                if (Channels.FindIndex(t => t.LineNum == linesNum[i]) < 0)
                {
                    Channels.Add(new DIChannel(linesNum[i]));
                }
            }
        }
        /// <summary>
        /// 删除指定的通道
        /// </summary>
        /// <param name="lineNum">通道编号</param>
        public void RemoveChannel(int lineNum)
        {
            if (lineNum < -1 || lineNum >= 16)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "ChannelNumberParameterInvalid");
            }
            // -1 clears every channel. A valid line that was never added is ignored without error.
            if (lineNum == -1)
            {
                Channels.Clear();
            }
            else
            {
                int index = Channels.FindIndex(t => t.LineNum == lineNum);
                if (index >= 0)
                {
                    Channels.RemoveAt(index);
                }
            }
        }

        #endregion

        #region 设备控制

        /// <summary>
        /// 开始任务
        /// </summary>
        public void Start()
        {
            int error = 0;
            // Lines are registered from Channels at each Start. Channels added or removed while
            // running are not sent to the driver until the next Start.
            error = ConfigChannels();
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }

            error = VELROLINImport.VELROLIN_DI_Start(_device.Handle);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
            // The flag is set only once registration and the driver start have both succeeded.
            _isStart = true;
        }

        /// <summary>
        /// 停止任务
        /// </summary>
        public void Stop()
        {
            // The flag is cleared first, so reads fail with TaskHasNotStarted even if the driver
            // stop throws.
            _isStart = false;
            int error = 0;
            error = VELROLINImport.VELROLIN_DI_Stop(_device.Handle);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
            // Dropping _lines makes the next ConfigChannels allocate a new array.
            _lines = null;
            GC.Collect();
        }
        /// <summary>
        /// 读取指定单个点的数据
        /// </summary>
        /// <param name="readValue">数据值</param>
        /// <param name="line">指定的数字输入通道</param>
        public void ReadSinglePoint(ref bool readValue, int line)
        {
            int error = 0;
            if (!_isStart)
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            // The line must be in Channels. The driver is given that line number, and the value
            // comes back in the first buffer byte, where only 1 means true.
            if (Channels.FindIndex(t => t.LineNum == line) >= 0)
            {
                error = VELROLINImport.VELROLIN_DI_ReadSinglePoint(_device.Handle, _allLineValues, line);
                if (0 != error)
                {
                    throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
                }
                readValue = _allLineValues[0] == 1;
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "PortIsNotAdd");
            }
        }
        /// <summary>
        /// 读取数字输入通道中的数据
        /// </summary>
        /// <param name="readValues">数据值</param>
        public void ReadSinglePoint(ref bool[] readValues)
        {
            int error = 0;
            if (!_isStart)
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            // readValues needs at least one slot per channel, and any extra slots are left
            // untouched. A null array throws when Length is read.
            if (readValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            // -1 asks for every registered line at once, read into _allLineValues.
            error = VELROLINImport.VELROLIN_DI_ReadSinglePoint(_device.Handle, _allLineValues, -1);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
            // One entry per added channel is filled, in the order of Channels.
            for (int i = 0; i < Channels.Count; i++)
            {
                readValues[i] = _allLineValues[i] == 1;
            }
        }
        #endregion

        #region helper function

        //配置通道
        private int ConfigChannels()
        {
            int error = 0;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }
            // The array is reallocated only when the channel count has changed; otherwise it is
            // overwritten in place.
            if (_lines == null || _lines.Length != Channels.Count)
            {
                _lines = new Byte[Channels.Count];
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                // Line numbers 0 to 15 fit in a byte. The order of Channels here is the order the
                // all-lines read maps back to Channels.
                _lines[i] = (byte)(Channels[i].LineNum);
            }
            error = VELROLINImport.VELROLIN_DI_AddLines(_device.Handle, _lines, (UInt32)Channels.Count);
            return error;
        }
        #endregion

        #region privated field
        private VELROLINDevice _device;
        private byte[] _lines;
        private bool _isStart;
        /// <summary>
        /// This is one byte per possible line, shared by both read overloads.
        /// </summary>
        byte[] _allLineValues = new byte[16];
        #endregion


        ~VELROLINDITask()
        {
        }
    }

    /// <summary>
    /// 数字输入通道配置
    /// </summary>
    public sealed class DIChannel
    {
        #region constructor
        internal DIChannel(int lineNum)
        {
            LineNum = lineNum;
        }
        #endregion

        #region property
        /// <summary>
        ///端口线数
        /// </summary>
        public int LineNum { get; set; }

        #endregion
    }
}

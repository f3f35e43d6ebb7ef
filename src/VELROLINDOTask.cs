using System;
using System.Collections.Generic;
using System.Linq;

namespace VELROLIN
{
    /// <summary>
    /// 数字输出端口
    /// </summary>
    public sealed class VELROLINDOTask
    {
        #region constructor

        /// <summary>
        /// 构造设备 0号slotnum
        /// </summary>
        public VELROLINDOTask()
        {
            _device = VELROLINDevice.GetInstance(0);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            // The channel list starts empty. Start throws NoChannelAdded until a line is added.
            Channels = new List<DOChannel>();
        }
        /// <summary>
        /// 构造设备
        /// </summary>
        /// <param name="boardName"></param>
        public VELROLINDOTask(string boardName)
        {
            _device = VELROLINDevice.GetInstance(boardName);
            if (_device == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            Channels = new List<DOChannel>();
        }
        #endregion

        #region property
        /// <summary>
        /// 通道集合
        /// </summary>
        public List<DOChannel> Channels { get; }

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
            if (lineNum < -1 || lineNum >= 16)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "ChannelNumberParameterInvalid");
            }
            if (lineNum == -1)
            {
                Channels.Clear();
                for (int i = 0, count = 16; i < count; i++)
                {
                    Channels.Add(new DOChannel(i));
                }
            }
            else
            {
                // A line already present is not added again, so the list keeps one entry per line.
                if (Channels.FindIndex(t => t.LineNum == lineNum) >= 0)
                    return;
                Channels.Add(new DOChannel(lineNum));
            }
        }
        /// <summary>
        /// 添加数字输出通道
        /// </summary>
        /// <param name="linesNum">通道号</param>
        public void AddChannel(int[] linesNum)
        {
            // Each entry is validated as it is reached. An invalid entry throws after the earlier
            // valid lines have already been added.
            for (int i = 0; i < linesNum.Length; i++)
            {
                if (linesNum[i] < 0 || linesNum[i] >= 16)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "ChannelNumberParameterInvalid");
                }
                if (Channels.FindIndex(t => t.LineNum == linesNum[i]) < 0)
                {
                    Channels.Add(new DOChannel(linesNum[i]));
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
            // Removing a line does not clear its level in _writeAllPoint. If the line is added
            // again, that level is written at the next Start.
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
            error = ConfigChannels();
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
            // Values buffered before Start are written to every line first, so the outputs start
            // at the levels already set, zero by default. The buffer is kept by line number and
            // sent in the order of the added lines.
            error = VELROLINImport.VELROLIN_DO_WriteSinglePoint(_device.Handle, Array.ConvertAll(_lines, l => _writeAllPoint[l]), -1);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }

            // Output is started only after both registration and the initial write have succeeded.
            error = VELROLINImport.VELROLIN_DO_Start(_device.Handle);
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
            // The flag is cleared first, so later writes only update the buffer even if the driver
            // stop throws.
            _isStart = false;
            int error = 0;
            error = VELROLINImport.VELROLIN_DO_Stop(_device.Handle);
            if (0 != error)
            {
                throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
            }
            // Dropping _lines makes ConfigChannels allocate a new array at the next Start.
            _lines = null;
            GC.Collect();
        }

        /// <summary>
        /// 写单点数据
        /// </summary>
        /// <param name="writeValue">数据值</param>
        /// <param name="line">指定的数字输出通道</param>
        public void WriteSinglePoint(bool writeValue, int line)
        {
            int error = 0;
            // The line must be in Channels. Otherwise WritePointInvalid is thrown and the buffer
            // is left unchanged.
            int index = Channels.FindIndex(t => t.LineNum == line);
            if (index >= 0)
            {
                // The buffer is indexed by hardware line number, as the live write below is.
                _writeAllPoint[line] = (byte)(writeValue ? 1 : 0);
                _singleLine = (byte)(writeValue ? 1 : 0);
                if (_isStart)
                {
                    // The live write sends a one-byte array together with the line number, so only
                    // that line changes on the device.
                    error = VELROLINImport.VELROLIN_DO_WriteSinglePoint(_device.Handle, new byte[] { _singleLine }, line);
                    if (0 != error)
                    {
                        throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
                    }
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.WritePointInvalid, "PortIsNotAdd");
            }
        }
        /// <summary>
        /// 写一组点
        /// </summary>
        /// <param name="writeValues">数据值</param>
        public void WriteSinglePoint(bool[] writeValues)
        {
            int error = 0;
            // writeValues needs at least one entry per channel, and entry i sets the line at
            // Channels[i]. For example, Channels 3 and 7 with {true, false} set buffer[3] to 1 and
            // buffer[7] to 0, and the live write sends {1, 0}.
            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                _writeAllPoint[Channels[i].LineNum] = (byte)(writeValues[i] ? 1 : 0);
            }
            if (_isStart)
            {
                // When running, every registered line is rewritten from the buffer in the order
                // fixed at Start, not in the current Channels order.
                error = VELROLINImport.VELROLIN_DO_WriteSinglePoint(_device.Handle, Array.ConvertAll(_lines, l => _writeAllPoint[l]), -1);
                if (0 != error)
                {
                    throw new JYDriverException(error, JYError.GetErrorCodeMessage(error));
                }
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
            // The array is reused when the channel count is the same, and rebuilt otherwise.
            if (_lines == null || _lines.Length != Channels.Count)
            {
                _lines = new Byte[Channels.Count];
            }

            for (int i = 0; i < Channels.Count; i++)
            {
                _lines[i] = (byte)(Channels[i].LineNum);
            }
            error = VELROLINImport.VELROLIN_DO_AddLines(_device.Handle, _lines, (UInt32)Channels.Count);

            return error;
        }
        #endregion

        #region privated field
        private VELROLINDevice _device;
        private byte _singleLine;
        private bool _isStart;
        private byte[] _lines;
        /// <summary>
        /// This buffer starts all 0 and is never cleared. Levels survive Stop and channel removal.
        /// </summary>
        private byte[] _writeAllPoint = new byte[16];
        #endregion
        ~VELROLINDOTask()
        {
        }
    }

    /// <summary>
    /// 数字输出通道配置
    /// </summary>
    public sealed class DOChannel
    {
        #region constructor
        internal DOChannel(int lineNum)
        {
            LineNum = lineNum;
        }
        #endregion

        #region property
        /// <summary>
        /// 端口线数
        /// </summary>
        public int LineNum { get; set; }

        #endregion
    }
}

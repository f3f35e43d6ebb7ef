/*
 * Wraps one native device handle per opened card and shares those wrappers through a static list.
 * GetInstance looks up a cached wrapper by card number or by alias; when there is none, it runs
 * the matching private constructor, which opens the device through VELROLINImport, and then adds
 * the new wrapper to the list. Release closes the handle, removes the wrapper from the list and
 * zeroes the handle, and the finalizer calls Release. SerialNumber asks the driver on every read,
 * and the other properties are fixed values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace VELROLIN
{

    /// <summary>
    /// USB-1601设备类，实现USB-1601的属性和功能
    /// </summary>
    public class VELROLINDevice
    {
        /// <summary>
        /// Matched in lookups only when _cardName is null, so it is meaningful only for instances
        /// opened by number.
        /// </summary>
        private ushort _cardnumber;
        /// <summary>
        /// Stays null for instances opened by number, and that null is how the number lookup tells
        /// them apart from instances opened by alias.
        /// </summary>
        private string _cardName;                                   //设备名称
        /// <summary>
        /// Shared by every instance. It is created on the first successful open and shrinks as
        /// instances are released.
        /// </summary>
        private static List<VELROLINDevice> _listThisInst = null;  //VELROLIN实例列表
        /// <summary>
        /// IntPtr.Zero means never opened or already released, and Release treats it as "nothing to
        /// do".
        /// </summary>
        private IntPtr _handle;                                     //设备句柄

        #region 设备属性
        /// <summary>
        /// Has no initializer, so it always reads 0.
        /// </summary>
        public uint DiffChannelCount { get; }                       //!<设备模拟输入Differential通道数，USB-1901D和USB-1202FS(-H)支持
        public uint SEChannelCount { get; } = 16;                   //!<设备模拟输入SingleEnded通道数，USB-1901S、USB-1201FS(-H)和USB-1202L支持
        public double MaxSampleRateSingleChannel { get; } = 250000; //!<设备模拟输入单通道时间采样率，每秒采样数量
        public double MaxSampleRateMutilChannel { get; } = 250000;  //!<设备模拟输入多通道时时间采样率，每秒采样数量
        /// <summary>
        /// 100 * 1000 * 1000 = 100,000,000 Hz.
        /// </summary>
        public double BoardClockRate { get; } = 100 * 1000 * 1000;  //!<设备时钟基频
        /// <summary>
        /// 10 * 1024 * 1024 = 10,485,760 bytes.
        /// </summary>
        public uint AIBufferSize { get; } = 10 * 1024 * 1024;       //!<设备AI缓存大小(B)
        public bool IsAISync { get; } = true;                       //!<设备是否支持模拟量输入同步

        /// <summary>
        /// The only property here with a public setter.
        /// </summary>
        public uint AOChannelCount { get; set; } = 2;              //!<设备模拟输出通道数量
        public double MaxUpdateRate { get; } = 1000 * 1000;         //!<设备模拟输出更新率，每秒更新数量
        public bool IsAOSync { get; } = true;                       //!<设备模拟输出是否支持同步

        //获得设备序列号
        private byte[] _serialNumber = new byte[10];
        public string SerialNumber
        {
            get
            {
                // Each read calls the driver again and refills the same 10-byte buffer.
                int ret = VELROLINImport.VELROLIN_GetDeviceSerialNumber(_handle, _serialNumber, 10);
                if (ret != 0)
                {
                    // Any nonzero driver result is turned into an exception, and no string is
                    // returned.
                    throw new JYDriverException(ret, JYError.GetErrorCodeMessage(ret));
                }
                else
                {
                    // Decodes with the system default code page, then removes the NUL bytes that
                    // pad the buffer.
                    return Encoding.Default.GetString(_serialNumber).Replace("\0", "");
                }
            }
        }
        #endregion
        public IntPtr Handle { get { return _handle; } }
        #region 构造函数+设备获取函数
        /// <summary>
        /// USB-1601设备构造函数，调用之后创建设备并返回设备实例
        /// 该构造函数内部通过句柄进行单例初始化,在对象初始化完成后，设备进入就绪状态
        /// 该函数内部会进行基本的设备属性设置
        /// </summary>
        /// <param name="cardNum">设备号，0-n</param>
        private VELROLINDevice(ushort cardNum)
        {
            IntPtr handle = IntPtr.Zero;

            //硬件初始化
            if (VELROLINImport.VELROLIN_Open(ref handle) < 0)
            {
                // The exception leaves the constructor, so no instance is produced and nothing is
                // added to the list.
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device SlotNum or Device Driver！");
            }

            // The number and the handle are stored only after the open has succeeded.
            _cardnumber = cardNum;
            _handle = handle;
        }

        /// <summary>
        /// USB-1601设备构造函数，调用之后创建设备并返回设备实例
        /// 该构造函数内部通过句柄进行单例初始化,在对象初始化完成后，设备进入就绪状态
        /// 该函数内部会进行基本的设备属性设置
        /// </summary>
        /// <param name="cardName">设备别名</param>
        private VELROLINDevice(string cardName)
        {
            IntPtr handle = IntPtr.Zero;
            //硬件初始化
            if (VELROLINImport.VELROLIN_OpenByName(cardName, ref handle) < 0)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device AliasName or Device Driver！");
            }
            _cardName = cardName;
            _handle = handle;
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        public int Release()
        {
            // Makes repeated calls harmless: once the handle has been zeroed, a second call
            // returns 0 at once.
            if (_handle == IntPtr.Zero)
            {
                return 0;
            }
            int ret = -1;
            //模拟输入硬件管理释放
            ret = VELROLINImport.VELROLIN_Close(_handle);
            // When the close fails, the method throws before touching the list, so the instance
            // stays listed and keeps its handle.
            if (ret < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Device Close Failed! Error Code:{0}", ret);
                throw new JYDriverException(ret);
            }

            //设备实例列表移除
            int index = _listThisInst.FindIndex((t => t == this));
            _listThisInst.RemoveAt(index);

            // The entry removed is this instance's own: a card opened both by number and by alias
            // has two instances on the same handle.
            _handle = IntPtr.Zero;
            return 0;
        }

        /// <summary>
        /// Runs Release when the object is collected, so a handle that was never released
        /// explicitly is still closed.
        /// </summary>
        ~VELROLINDevice() { Release(); }

        /// <summary>
        /// 获取VELROLINDevice实例,如果设备实例不存在就重新创建一个，否则直接返回实例
        /// </summary>
        /// <param name="cardNum">设备卡号</param>
        /// <returns>VELROLINDevice 设备实例</returns>
        internal static VELROLINDevice GetInstance(ushort cardNum)
        {
            // Only instances opened by number count here; one opened by alias has no card number.
            if (_listThisInst == null || !(_listThisInst.Exists(t => t._cardName == null && t._cardnumber == cardNum)))
            {
                VELROLINDevice device = null;
                // Any constructor failure is logged and rethrown as a JYDriverException whose
                // inner exception is the original one.
                try
                {
                    device = new VELROLINDevice(cardNum);
                }
                catch (Exception ex)
                {
                    JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, ex.Message);
                    throw new JYDriverException($"硬件初始化失败，cardNum = {cardNum}, Msg={ex.Message}", ex);
                }

                // The list is created only after a successful open, so a first failure leaves it
                // null.
                if (_listThisInst == null)
                {
                    _listThisInst = new List<VELROLINDevice>();
                }
                _listThisInst.Add(device);
                return device;
            }
            // Returns the first cached instance opened by number with this card number.
            return _listThisInst.Find((t => t._cardName == null && t._cardnumber == cardNum));
        }

        /// <summary>
        /// 获取VELROLINDevice实例,如果设备实例不存在就重新创建一个，否则直接返回实例
        /// </summary>
        /// <param name="cardName">设备别名</param>
        /// <returns>VELROLINDevice 设备实例</returns>
        internal static VELROLINDevice GetInstance(string cardName)
        {
            // Aliases are compared by string equality, so a cached instance is reused only when
            // the same alias is asked for again.
            if (_listThisInst == null || !(_listThisInst.Exists(t => t._cardName == cardName)))
            {
                VELROLINDevice device = null;
                try
                {
                    device = new VELROLINDevice(cardName);
                }
                catch (Exception ex)
                {
                    JYLog.Print("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, ex.Message);
                    throw new JYDriverException($"Device Inital Failed，cardNum = {cardName}, Msg={ex.Message}", ex);
                }
                if (_listThisInst == null)
                {
                    _listThisInst = new List<VELROLINDevice>();
                }
                _listThisInst.Add(device);
                return device;
            }
            // Returns the first cached instance with this alias.
            return _listThisInst.Find((t => t._cardName == cardName));
        }
        #endregion
    }
}

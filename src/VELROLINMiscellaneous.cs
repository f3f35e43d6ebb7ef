/*
 * Keeps per-device flags that turn off analog input calibration and analog output calibration, in
 * one static list shared by all callers. Each setter finds the device's entry, or appends a new
 * one with both flags false, then sets one flag. Each getter returns false for a device that has
 * no entry. Every access takes a lock on the list, which the static constructor creates before any
 * member can run.
 */
using System.Collections.Generic;
using System.Linq;

namespace VELROLIN
{
    /// <summary>
    /// 一些杂项设置
    /// </summary>
    public static class VELROLINMiscellaneous
    {
        /// <summary>
        /// Entries are only ever added, never removed. Each device gets at most one entry, because
        /// the setters look it up before adding.
        /// </summary>
        private static List<DeviceMiscellaneousParam> _devices;

        /// <summary>
        /// 设置是否禁用模拟输入校准
        /// </summary>
        /// <param name="device"></param>
        /// <param name="disableCalibration"></param>
        public static void SetAICalibrationState(VELROLINDevice device, bool disableCalibration)
        {
            lock (_devices)
            {
                // Devices are matched by reference equality unless VELROLINDevice overrides ==.
                int index = _devices.FindIndex(t => t.Device == device);
                if (index >= 0)
                {
                    _devices[index].DisableAICalibration = disableCalibration;
                }
                else
                {
                    // A new entry starts with both flags false, so setting the AI flag here leaves
                    // the AO flag false.
                    _devices.Add(new DeviceMiscellaneousParam(device));
                    _devices.Last().DisableAICalibration = disableCalibration;
                }
            }
        }
        /// <summary>
        /// 获取模拟输入是否禁用校准
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static bool GetAICalibrationState(VELROLINDevice device)
        {
            lock (_devices)
            {
                int index = _devices.FindIndex(t => t.Device == device);
                // A device with no entry reports false, the same default that a new entry has.
                return index < 0 ? false : _devices[index].DisableAICalibration;
            }
        }

        /// <summary>
        /// 设置是否禁用模拟输出的校准
        /// </summary>
        /// <param name="device"></param>
        /// <param name="disableCalibration"></param>
        public static void SetAOCalibrationState(VELROLINDevice device, bool disableCalibration)
        {
            lock (_devices)
            {
                int index = _devices.FindIndex(t => t.Device == device);
                if (index >= 0)
                {
                    _devices[index].DisableAOCalibration = disableCalibration;
                }
                else
                {
                    // As in the AI setter, the new entry's other flag stays false.
                    _devices.Add(new DeviceMiscellaneousParam(device));
                    _devices.Last().DisableAOCalibration = disableCalibration;
                }
            }
        }

        /// <summary>
        /// 获取模拟输出是否禁用校准
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public static bool GetAOCalibrationState(VELROLINDevice device)
        {
            lock (_devices)
            {
                int index = _devices.FindIndex(t => t.Device == device);
                return index < 0 ? false : _devices[index].DisableAOCalibration;
            }
        }
        /// <summary>
        /// The static constructor runs before the first method call, so lock never receives a null
        /// list.
        /// </summary>
        static VELROLINMiscellaneous()
        {
            _devices = new List<DeviceMiscellaneousParam>();
        }
    }

    class DeviceMiscellaneousParam
    {
        #region property
        /// <summary>
        /// 设备
        /// </summary>
        public VELROLINDevice Device
        {
            get { return _device; }
            set { _device = value; }
        }
        /// <summary>
        /// AI禁用校准
        /// </summary>
        public bool DisableAICalibration
        {
            get { return _disableAICalibration; }
            set { _disableAICalibration = value; }
        }
        /// <summary>
        /// AO禁用校准
        /// </summary>
        public bool DisableAOCalibration
        {
            get { return _disableAOCalibration; }
            set { _disableAOCalibration = value; }
        }
        #endregion

        /// <summary>
        /// Both flags start false, matching what the getters return for unknown devices.
        /// </summary>
        public DeviceMiscellaneousParam(VELROLINDevice device)
        {
            _device = device;
            _disableAICalibration = false;
            _disableAOCalibration = false;
        }

        private VELROLINDevice _device;
        private bool _disableAICalibration;
        private bool _disableAOCalibration;
    }
}

/*
 * Tests the analog input task on a card where the levels set on AO channels 0 and 1 are read back
 * on AI channels 0 and 1. SetLevels writes those levels through a short-lived output task. NewTask
 * builds an input task that each test reconfigures and restarts. The tests cover single-point
 * reads, buffered reads into every buffer kind, continuous overrun, soft and digital triggers,
 * external clocking, signal exports and calibration flags. Settings changed between runs take
 * effect at the next Start, which is also where invalid settings are first reported.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using VELROLIN;
using Xunit;

public class AnalogInputTests
{
    /// <summary>Sets the static levels of AO channels 0 and 1, which AI channels 0 and 1 read.</summary>
    internal static void SetLevels(double ch0, double ch1)
    {
        var output = new VELROLINAOTask();
        output.AddChannel(new[] { 0, 1 });
        output.WriteSinglePoint(new[] { ch0, ch1 });
        output.Start();
        // The output is stopped at once. The reads that follow still pass because the level stays
        // on the channel after Stop, unlike digital lines, which Stop releases.
        output.Stop();
    }

    /// <summary>
    /// The channel order given here is the order every read lays its values out in, whatever the
    /// channel numbers are.
    /// </summary>
    internal static VELROLINAITask NewTask(AIMode mode, double rate, params int[] channels)
    {
        var task = new VELROLINAITask();
        task.AddChannel(channels);
        task.Mode = mode;
        task.SampleRate = rate;
        return task;
    }

    [Fact]
    public void SinglePointsReadTheOutputLevels()
    {
        SetLevels(1.5, -2.5);
        // Channels are listed as 1, 0, 5, so array reads come back in that order: -2.5 from
        // channel 1, 1.5 from channel 0 and 0 from channel 5, which nothing drives. In Single mode
        // reads work without Start.
        var task = NewTask(AIMode.Single, 1000, 1, 0, 5);
        double one = 0;
        try
        {
            // The array has one slot more than the three channels. A longer buffer is accepted and
            // its spare slot stays 0, while a shorter one is refused below.
            var values = new double[4];
            task.ReadSinglePoint(ref values);
            Assert.Equal(new[] { -2.5, 1.5, 0.0, 0.0 }, values);
            // The second argument is a channel number, not a position: channel 0 sits second in
            // the task.
            task.ReadSinglePoint(ref one, 0);
            Assert.Equal(1.5, one);

            // Raw counts are the volts times 3276.8, truncated toward zero: -2.5 V gives -8192,
            // and 1.5 V gives 4915.2, stored as 4915.
            var raws = new short[3];
            task.ReadRawSinglePoint(ref raws);
            Assert.Equal(new short[] { -8192, 4915, 0 }, raws);
            short rawOne = 0;
            task.ReadRawSinglePoint(ref rawOne, 1);
            Assert.Equal(-8192, rawOne);

            // Channel 2 is not in the task, so reading it by number fails.
            Assert.Throws<JYDriverException>(() => task.ReadSinglePoint(ref one, 2));
            var tooShort = new double[2];
            Assert.Throws<JYDriverException>(() => task.ReadSinglePoint(ref tooShort));
            var rawTooShort = new short[1];
            Assert.Throws<JYDriverException>(() => task.ReadRawSinglePoint(ref rawTooShort));
        }
        finally
        {
            task.Stop();
        }
        // Single-point reads are allowed only in Single mode, so after switching to Finite the
        // same call is refused.
        task.Mode = AIMode.Finite;
        Assert.Throws<JYDriverException>(() => task.ReadSinglePoint(ref one, 0));
    }

    [Fact]
    public void FiniteAcquisitionFillsEachBufferKindInChannelOrder()
    {
        SetLevels(2.0, -3.0);
        // Two channels at 100 Hz for 60 samples per channel. Each of the six reads below takes 10
        // samples per channel (20 values), so together they consume exactly 60 and the acquisition
        // ends.
        var task = NewTask(AIMode.Finite, 100, 1, 0);
        task.SamplesToAcquire = 60;
        var scaled = new double[20];
        // Buffered reads before Start are refused.
        Assert.Throws<JYDriverException>(() => task.ReadData(ref scaled, 100));
        task.Start();
        try
        {
            // A zero timeout only polls: 60 samples at 100 Hz need 0.6 s, so the task cannot be
            // done yet.
            Assert.False(task.WaitUntilDone(0));
            task.ReadData(ref scaled, 10000);
            var scaled2D = new double[10, 2];
            task.ReadData(ref scaled2D, 10000);
            var raw = new short[20];
            task.ReadRawData(ref raw, 10000);
            var raw2D = new short[10, 2];
            task.ReadRawData(ref raw2D, 10000);
            // The unmanaged buffer holds 20 doubles and is reused for the raw read, which writes
            // 20 shorts into its first 40 bytes.
            IntPtr buf = Marshal.AllocHGlobal(20 * sizeof(double));
            var fromPointer = new double[20];
            var rawFromPointer = new short[20];
            try
            {
                // Here 10 is samples per channel, giving 20 interleaved values.
                task.ReadData(buf, 10, 10000);
                Marshal.Copy(buf, fromPointer, 0, 20);
                task.ReadRawData(buf, 10, 10000);
                Marshal.Copy(buf, rawFromPointer, 0, 20);
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }

            // Channel 1 was listed first, so each pair is its -3.0 followed by channel 0's 2.0. On
            // the raw scale, -3.0 V gives -9830 and 2.0 V gives 6553.
            for (int i = 0; i < 10; i++)
            {
                Assert.Equal(new[] { -3.0, 2.0 }, new[] { scaled[2 * i], scaled[2 * i + 1] });
                Assert.Equal(new[] { -3.0, 2.0 }, new[] { scaled2D[i, 0], scaled2D[i, 1] });
                Assert.Equal(new[] { -3.0, 2.0 }, new[] { fromPointer[2 * i], fromPointer[2 * i + 1] });
                Assert.Equal(new short[] { -9830, 6553 }, new[] { raw[2 * i], raw[2 * i + 1] });
                Assert.Equal(new short[] { -9830, 6553 }, new[] { raw2D[i, 0], raw2D[i, 1] });
                Assert.Equal(new short[] { -9830, 6553 }, new[] { rawFromPointer[2 * i], rawFromPointer[2 * i + 1] });
            }
            Assert.True(task.WaitUntilDone(10000));
            // TransferedSamples counts per channel: six reads of 10 give 60.
            Assert.Equal(60UL, task.TransferedSamples);
            var small = new double[9];
            // Five samples per channel need 10 values, one more than this buffer holds.
            Assert.Throws<JYDriverException>(() => task.ReadData(ref small, 5, 100));
        }
        finally
        {
            task.Stop();
        }

        // The range -12 to 5 is accepted when the channel is added and only rejected, with code
        // -10105, when Start applies it.
        task.AddChannel(2, -12, 5);
        var ex = Assert.Throws<JYDriverException>(() => task.Start());
        Assert.Equal(-10105, ex.ErrorCode);
        Assert.Equal("Error_AI_VoltageRangInvalid", ex.Message);
    }

    [Fact]
    public void ContinuousReadsRepeatUntilTheBufferOverruns()
    {
        // Three reads of 50 samples from one channel at 1000 Hz each wait for new data, so the
        // transferred count must grow every time.
        var task = NewTask(AIMode.Continuous, 1000, 0);
        task.Start();
        try
        {
            var buf = new double[50];
            ulong last = 0;
            for (int i = 0; i < 3; i++)
            {
                task.ReadData(ref buf, 10000);
                Assert.True(task.TransferedSamples > last);
                last = task.TransferedSamples;
            }
            // Nothing is read during the pause, so samples pile up in the buffer.
            Thread.Sleep(100);
            Assert.True(task.AvailableSamples > 0);
        }
        finally
        {
            task.Stop();
        }

        // This task never reads, so at 250000 Hz its buffer fills until the driver reports an
        // overrun.
        var fast = NewTask(AIMode.Continuous, 250000, 0);
        fast.AddChannel(-1);
        Assert.Equal(5242880 / 16, fast.BufLenInSamples);
        fast.Start();
        try
        {
            JYDriverException overrun = null;
            var watch = Stopwatch.StartNew();
            // AvailableSamples is polled every 100 ms for up to 60 s. The overrun surfaces as an
            // exception from that getter, which Record.Exception captures instead of failing the
            // test.
            while (overrun == null && watch.ElapsedMilliseconds < 60000)
            {
                Thread.Sleep(100);
                overrun = Record.Exception(() => fast.AvailableSamples) as JYDriverException;
            }
            Assert.Equal((int)JYDriverExceptionPublic.BufferDataOverflow, overrun.ErrorCode);
        }
        finally
        {
            fast.Stop();
        }
    }

    [Fact]
    public void StartTriggersClockAndBandwidth()
    {
        var task = NewTask(AIMode.Continuous, 1000, 0);
        var buf = new double[10];
        // With a soft trigger the task starts but delivers no samples until SendSoftwareTrigger,
        // so the first read times out after 200 ms.
        task.Trigger.Type = AITriggerType.Soft;
        task.Start();
        try
        {
            var ex = Assert.Throws<JYDriverException>(() => task.ReadData(ref buf, 200));
            Assert.Equal("Error_AI_ReadDataTimeOut", ex.Message);
            task.SendSoftwareTrigger();
            task.ReadData(ref buf, 10000);
        }
        finally
        {
            task.Stop();
        }

        var line = new VELROLINDOTask();
        line.AddChannel(7);
        line.Start();
        task.Trigger.Type = AITriggerType.Digital;
        task.Trigger.Digital.Source = AIDigitalTriggerSource.DIO_7;
        task.Trigger.Digital.Edge = AIDigitalTriggerEdge.HighLevel;
        task.Start();
        try
        {
            Assert.Throws<JYDriverException>(() => task.ReadData(ref buf, 200));
            line.WriteSinglePoint(true, 7);
            task.ReadData(ref buf, 10000);
        }
        finally
        {
            task.Stop();
            line.Stop();
        }

        // With an external clock, Start takes ExpectedRate as the sample rate, so SampleRate reads
        // 2000 afterwards. A rejected setter leaves that value in place.
        task.Trigger.Type = AITriggerType.Immediate;
        task.SampleClock.Source = AISampleClockSource.External;
        task.SampleClock.External.ExpectedRate = 2000;
        task.Start();
        task.Stop();
        Assert.Equal(2000, task.SampleRate);
        Assert.Throws<JYDriverException>(() => task.SampleRate = 300000);
        Assert.Equal(2000, task.SampleRate);

        // The cast lets any number through. This one is refused as Error_ParamInvalid only at
        // Start, and Stop still runs on the failed task.
        task.Bandwidth = (AIBandwidth)5;
        Assert.Equal("Error_ParamInvalid", Assert.Throws<JYDriverException>(() => task.Start()).Message);
        task.Stop();
    }

    [Fact]
    public void ExportsDriveTheirLinesWhileTheTaskRuns()
    {
        var task = NewTask(AIMode.Continuous, 1000, 0);
        var input = new VELROLINDITask();
        input.AddChannel(new[] { 8, 15, 3 });
        input.Start();
        var levels = new bool[3];
        try
        {
            task.SignalExport.Add(AISignalExportSource.StartTrigger, SignalExportDestination.DIO_8);
            task.SignalExport.Add(AISignalExportSource.SampleClock, SignalExportDestination.DIO_15);
            task.SignalExport.Add(AISignalExportSource.SampleClock, SignalExportDestination.DIO_3);
            task.SignalExport.Clear(SignalExportDestination.DIO_3);
            task.Start();
            input.ReadSinglePoint(ref levels);
            Assert.Equal(new[] { true, true, false }, levels);
            // After Stop all exported lines go low again.
            task.Stop();
            input.ReadSinglePoint(ref levels);
            Assert.Equal(new[] { false, false, false }, levels);

            // Re-adding DIO_3 makes three destinations, and this Start is refused. ThrowsAny
            // accepts any exception type.
            task.SignalExport.Add(AISignalExportSource.SampleClock, SignalExportDestination.DIO_3);
            Assert.ThrowsAny<Exception>(() => task.Start());
        }
        finally
        {
            task.Stop();
            input.Stop();
        }
    }

    [Fact]
    public void CalibrationSwitchesReachTheDriverAtTheNextStart()
    {
        var task = NewTask(AIMode.Single, 1000, 0);
        var device = task.Device;
        // A card opened by alias shows AI calibration off before any switch is set.
        Assert.False(VELROLINMiscellaneous.GetAICalibrationState(new VELROLINDOTask("Dev1").Device));
        double value = 0;
        try
        {
            // Both flags go on before this task's first read and before SetLevels builds a new
            // output task. Both sides therefore run calibrated, and 1.0 V reads as 1.010.
            VELROLINMiscellaneous.SetAOCalibrationState(device, true);
            VELROLINMiscellaneous.SetAICalibrationState(device, true);
            Assert.True(VELROLINMiscellaneous.GetAOCalibrationState(device));
            Assert.True(VELROLINMiscellaneous.GetAICalibrationState(device));
            SetLevels(1.0, 0.0);
            task.ReadSinglePoint(ref value, 0);
            Assert.Equal(1.010, value, 9);
        }
        finally
        {
            // Stop ends the run that saw the flags on. The next read starts a new run with both
            // flags off, and SetLevels rewrites the level uncalibrated, so it reads exactly 1.0.
            task.Stop();
            VELROLINMiscellaneous.SetAOCalibrationState(device, false);
            VELROLINMiscellaneous.SetAICalibrationState(device, false);
            SetLevels(1.0, 0.0);
        }
        task.ReadSinglePoint(ref value, 0);
        task.Stop();
        Assert.Equal(1.0, value);
    }
}

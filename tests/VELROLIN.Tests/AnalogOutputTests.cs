/*
 * Tests the analog output task: single-point writes, finite and continuous waveforms from every
 * buffer kind, the level left after a finite run, trigger hold-back and signal exports. Output
 * levels are checked through analog input channel 0 and digital input lines. Each test reuses one
 * task across several Start and Stop cycles and writes data before each Start.
 */
using System;
using System.Runtime.InteropServices;
using VELROLIN;
using Xunit;

public class AnalogOutputTests
{
    /// <summary>
    /// Every task here updates at 1000 per second, which the timeouts below are sized against.
    /// </summary>
    static VELROLINAOTask NewTask(AOMode mode, params int[] channels)
    {
        var task = new VELROLINAOTask();
        task.AddChannel(channels);
        task.Mode = mode;
        task.UpdateRate = 1000;
        return task;
    }

    [Fact]
    public void SinglePointsGoThroughBeforeAndAfterStart()
    {
        // Writes before Start are taken. The channel-number argument picks channel 1 by number,
        // not by position.
        var task = NewTask(AOMode.Single, 0, 1);
        task.WriteSinglePoint(new[] { 1.0, -2.0 });
        task.WriteSinglePoint(3.0, 1);
        task.Start();
        try
        {
            task.WriteSinglePoint(new[] { 4.0, 5.0 });
            task.WriteSinglePoint(-6.0, 0);
            // In Single mode the started task counts as done at once.
            Assert.True(task.WaitUntilDone(100));
            // On a running task, 10.5 V is checked at write time and refused with -10205.
            var ex = Assert.Throws<JYDriverException>(() => task.WriteSinglePoint(10.5, 1));
            Assert.Equal(-10205, ex.ErrorCode);
            Assert.Equal("Error_AO_VoltageRangInvalid", ex.Message);
        }
        finally
        {
            task.Stop();
        }

        // After channel 1 is removed, writing to it by number fails. Then -12 V on the remaining
        // channel is accepted before Start and rejected only when Start applies it.
        task.RemoveChannel(1);
        Assert.Throws<JYDriverException>(() => task.WriteSinglePoint(1.0, 1));
        task.WriteSinglePoint(new[] { -12.0 });
        Assert.Equal("Error_AO_VoltageRangInvalid", Assert.Throws<JYDriverException>(() => task.Start()).Message);
        task.Stop();
    }

    [Fact]
    public void FiniteWaveformsFromEachBufferKindRunToTheEnd()
    {
        var task = NewTask(AOMode.Finite, 0, 1);
        // Each write gives 50 points per channel for two channels, yet a completed run reports 100
        // transferred, the SamplesToUpdate value.
        task.SamplesToUpdate = 100;
        var writes = new Action[]
        {
            () => task.WriteData(new double[100]),
            () => task.WriteData(new double[50, 2]),
            () =>
            {
                // Here 50 is samples per channel, so all 100 doubles are taken from the unmanaged
                // buffer.
                IntPtr buf = Marshal.AllocHGlobal(100 * sizeof(double));
                Marshal.Copy(new double[100], 0, buf, 100);
                task.WriteData(buf, 50);
                Marshal.FreeHGlobal(buf);
            }
        };
        foreach (var write in writes)
        {
            write();
            task.Start();
            try
            {
                Assert.True(task.WaitUntilDone(10000));
                Assert.Equal(100UL, task.TransferedSamples);
            }
            finally
            {
                task.Stop();
            }
        }
    }

    [Fact]
    public void AFiniteWaveformEndsInItsCompleteState()
    {
        var task = NewTask(AOMode.Finite, 0);
        var input = AnalogInputTests.NewTask(AIMode.Single, 1000, 0);
        task.SamplesToUpdate = 3;
        double level = double.NaN;
        // A three-point waveform on channel 0 ends at 3.0. Hold keeps that last value on the
        // output and Zero returns it to 0, as read on AI channel 0.
        foreach (var (state, expected) in new[] { (OutputCompleteState.Hold, 3.0), (OutputCompleteState.Zero, 0.0) })
        {
            task.CompleteState = state;
            task.WriteData(new[] { 1.0, 2.0, 3.0 });
            task.Start();
            try
            {
                Assert.True(task.WaitUntilDone(10000));
                input.ReadSinglePoint(ref level, 0);
                Assert.Equal(expected, level);
            }
            finally
            {
                task.Stop();
                // The input is stopped too, so the next pass takes a fresh single-point reading.
                input.Stop();
            }
        }
    }

    [Fact]
    public void ContinuousOutputRunsUntilStopAndWithoutWrappingRunsOut()
    {
        // With wrapping, the 20 points repeat: after 300 ms at 1000 Hz far more than 20 have gone
        // out and the task is still not done.
        var task = NewTask(AOMode.ContinuousWrapping, 0);
        task.WriteData(new double[20]);
        task.Start();
        try
        {
            Assert.False(task.WaitUntilDone(300));
            Assert.True(task.TransferedSamples > 20);
            Assert.True(task.AvaliableLenInSamples > 0);
        }
        finally
        {
            task.Stop();
        }
        // Stop resets the transferred count to 0.
        Assert.Equal(0UL, task.TransferedSamples);

        // Without wrapping the same 20 points last 20 ms. After the wait, whose result is ignored,
        // the buffer has run dry and reading AvaliableLenInSamples throws BufferDataDownflow.
        task.Mode = AOMode.ContinuousNoWrapping;
        task.WriteData(new double[20]);
        task.Start();
        try
        {
            task.WaitUntilDone(300);
            var ex = Assert.Throws<JYDriverException>(() => task.AvaliableLenInSamples);
            Assert.Equal((int)JYDriverExceptionPublic.BufferDataDownflow, ex.ErrorCode);
        }
        finally
        {
            task.Stop();
        }
    }

    [Fact]
    public void StartWithoutDataAndABadRateAreRefused()
    {
        var task = NewTask(AOMode.Finite, 0);
        // A finite task with no data written is refused at Start.
        var ex = Assert.Throws<JYDriverException>(() => task.Start());
        Assert.Equal("Error_AO_PleaseWritedDataBeforeStart", ex.Message);
        task.Stop();

        double before = task.UpdateRate;
        // A rate of 2e6 updates per second is refused and the earlier rate stays.
        Assert.Throws<JYDriverException>(() => task.UpdateRate = 2e6);
        Assert.Equal(before, task.UpdateRate);
    }

    [Fact]
    public void SoftAndDigitalTriggersHoldTheOutputBack()
    {
        var task = NewTask(AOMode.Finite, 0);
        task.SamplesToUpdate = 50;
        // Under a soft trigger the started task outputs nothing, so after 200 ms none of the 50
        // points has gone out. The trigger then lets the run finish.
        task.Trigger.Type = AOTriggerType.Soft;
        task.WriteData(new double[50]);
        task.Start();
        try
        {
            Assert.False(task.WaitUntilDone(200));
            Assert.Equal(0UL, task.TransferedSamples);
            task.SendSoftwareTrigger();
            Assert.True(task.WaitUntilDone(10000));
        }
        finally
        {
            task.Stop();
        }

        var line = new VELROLINDOTask();
        line.AddChannel(9);
        line.Start();
        task.Trigger.Type = AOTriggerType.Digital;
        task.Trigger.Digital.Source = AODigitalTriggerSource.DIO_9;
        task.WriteData(new double[50]);
        task.Start();
        try
        {
            Assert.False(task.WaitUntilDone(200));
            Assert.Equal(0UL, task.TransferedSamples);
            line.WriteSinglePoint(true, 9);
            Assert.True(task.WaitUntilDone(10000));
        }
        finally
        {
            task.Stop();
            line.Stop();
        }
    }

    [Fact]
    public void ExportsDriveTheirLinesWhileTheTaskRuns()
    {
        var task = NewTask(AOMode.ContinuousWrapping, 0);
        var input = new VELROLINDITask();
        input.AddChannel(new[] { 4, 14 });
        input.Start();
        var levels = new bool[2];
        try
        {
            task.SignalExport.Add(AOSignalExportSource.StartTrigger, SignalExportDestination.DIO_4);
            task.SignalExport.Add(AOSignalExportSource.SampleClock, SignalExportDestination.DIO_14);
            task.WriteData(new double[10]);
            task.Start();
            input.ReadSinglePoint(ref levels);
            Assert.Equal(new[] { true, true }, levels);
            task.Stop();
            input.ReadSinglePoint(ref levels);
            Assert.Equal(new[] { false, false }, levels);

            // A third export destination makes Start throw. Data is rewritten first, so the
            // no-data error cannot be the cause.
            task.SignalExport.Add(AOSignalExportSource.SampleClock, SignalExportDestination.DIO_13);
            task.WriteData(new double[10]);
            Assert.ThrowsAny<Exception>(() => task.Start());
        }
        finally
        {
            task.Stop();
            input.Stop();
        }
    }
}

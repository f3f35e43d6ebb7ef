/*
 * Tests counter output and counter input, relying on each counter's output being read by the
 * counter input of the same number. COPulse carries a pulse shape and a count, where -1 asks for
 * endless output. Each task is restarted for every case, and settings changed in one case carry
 * into the next.
 */
using System;
using VELROLIN;
using Xunit;

public class CounterTests
{
    [Fact]
    public void FinitePulsesOfEachTypeGoOutAndLeaveThePauseOff()
    {
        // All three describe the same 1 kHz square wave of 20 pulses: 0.5 duty at 1000 Hz, 0.0005
        // s high and low, and 50000 ticks each at the 10 ns tick shown by the measurement test.
        var co = new VELROLINCOTask(0);
        var pulses = new[]
        {
            new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 20),
            new COPulse(COPulseType.HighLowTime, 0.0005, 0.0005, 20),
            new COPulse(COPulseType.HighLowTick, 50000, 50000, 20)
        };
        foreach (var pulse in pulses)
        {
            co.WriteSinglePoint(pulse);
            co.Start();
            try
            {
                Assert.True(co.WaitUntilDone(10000));
            }
            finally
            {
                co.Stop();
            }
            // A finished finite run leaves the pause gate inactive.
            Assert.Equal(LevelPolarity.None, co.Pause.ActivePolarity);
        }
    }

    [Fact]
    public void EndlessPulsesRunUntilStopAndTakeALiveChange()
    {
        var co = new VELROLINCOTask(1);
        var ci = new VELROLINCITask(1) { Type = CIType.Frequency };
        // Count -1 gives endless output: 100 Hz at 25% duty on counter 1, measured by counter
        // input 1.
        co.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 100, 0.25, -1));
        co.Start();
        ci.Start();
        double frequency = 0;
        try
        {
            Assert.False(co.WaitUntilDone(200));
            ci.ReadSinglePoint(ref frequency);
            Assert.Equal(100, frequency, 9);
            // Writing a new pulse to the running task changes its frequency without a restart.
            co.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 200, 0.25, -1));
            ci.ReadSinglePoint(ref frequency);
            Assert.Equal(200, frequency, 9);
        }
        finally
        {
            co.Stop();
            ci.Stop();
        }
        // Once the task is stopped, waiting on it is refused.
        Assert.Throws<JYDriverException>(() => co.WaitUntilDone(100));
    }

    [Fact]
    public void EdgeCountersAndEncodersCountTheOutputPulses()
    {
        var co = new VELROLINCOTask(0);
        var ci = new VELROLINCITask(0);
        co.WriteSinglePoint(new COPulse(COPulseType.HighLowTick, 50000, 50000, 25));
        // Cases run in order and keep earlier settings. 25 pulses counted up from 10 give 35 and
        // counted down from 100 give 75. The encoder then reads 50, two counts per pulse, and X4
        // reads 100.
        var cases = new (Action setup, uint expected)[]
        {
            (() => ci.EdgeCounting.InitialCount = 10, 35),
            (() => { ci.EdgeCounting.InitialCount = 100; ci.EdgeCounting.Direction = CountDirection.Down; }, 75),
            (() => ci.Type = CIType.QuadEncoder, 50),
            (() => ci.QuadEncoder.EncodingType = QuadEncodingType.X4, 100)
        };
        foreach (var (setup, expected) in cases)
        {
            setup();
            // The input starts before the output, so no pulse goes uncounted.
            ci.Start();
            co.Start();
            try
            {
                Assert.True(co.WaitUntilDone(10000));
                uint count = 0;
                ci.ReadSinglePoint(ref count);
                Assert.Equal(expected, count);
            }
            finally
            {
                co.Stop();
                ci.Stop();
            }
        }
    }

    [Fact]
    public void MeasurementsGiveBackTheOutputPulse()
    {
        var co = new VELROLINCOTask(0);
        var ci = new VELROLINCITask(0);
        // 30000 high and 20000 low ticks make a 0.0005 s period, or 2000 Hz, with 0.0003 s high
        // and 0.0002 s low, which puts one tick at 10 ns.
        co.WriteSinglePoint(new COPulse(COPulseType.HighLowTick, 30000, 20000, -1));
        co.Start();
        try
        {
            var expected = new (CIType type, double first, double second)[]
            {
                (CIType.Frequency, 2000, double.NaN),
                (CIType.Period, 0.0005, double.NaN),
                (CIType.Pulse, 0.0003, 0.0002),
                (CIType.TwoEdgeSeparation, 0.0003, 0.0002)
            };
            foreach (var (type, first, second) in expected)
            {
                ci.Type = type;
                ci.Start();
                double m1 = 0, m2 = 0;
                // NaN marks a type that yields one value; the other types read two.
                if (double.IsNaN(second))
                {
                    ci.ReadSinglePoint(ref m1);
                }
                else
                {
                    ci.ReadSinglePoint(ref m1, ref m2);
                    Assert.Equal(second, m2, 12);
                }
                Assert.Equal(first, m1, 9);
                ci.Stop();
            }
        }
        finally
        {
            co.Stop();
            ci.Stop();
        }
    }

    [Fact]
    public void CounterErrorsAreRefused()
    {
        var ci = new VELROLINCITask(0) { Type = CIType.Frequency };
        double m1 = 0, m2 = 0;
        uint count = 0;
        // Reads before Start are refused, and the message is the enum member's name.
        var ex = Assert.Throws<JYDriverException>(() => ci.ReadSinglePoint(ref m1));
        Assert.Equal((int)JYDriverExceptionPublic.TaskHasNotStarted, ex.ErrorCode);
        Assert.Equal("TaskHasNotStarted", ex.Message);
        ci.Start();
        try
        {
            // A Frequency task refuses a count read and a two-value read.
            Assert.Throws<JYDriverException>(() => ci.ReadSinglePoint(ref count));
            Assert.Throws<JYDriverException>(() => ci.ReadSinglePoint(ref m1, ref m2));
            // Nothing drives counter 0 here, so the 200 ms read times out with -10525.
            ex = Assert.Throws<JYDriverException>(() => ci.ReadSinglePoint(ref m1, 200));
            Assert.Equal(-10525, ex.ErrorCode);
            Assert.Equal("Error_CIO_ReadValueTimeOut", ex.Message);
        }
        finally
        {
            ci.Stop();
        }

        // Starting an output task with no pulse written fails.
        Assert.Throws<JYDriverException>(() => new VELROLINCOTask(1).Start());
        // COPulse checks its arguments in the constructor. It refuses a count of 0 or below -1, a
        // negative time, and a duty cycle of 0 or 1.
        Assert.Throws<JYDriverException>(() => new COPulse(COPulseType.HighLowTick, 10, 10, 0));
        Assert.Throws<JYDriverException>(() => new COPulse(COPulseType.HighLowTick, 10, 10, -2));
        Assert.Throws<JYDriverException>(() => new COPulse(COPulseType.HighLowTime, -0.1, 0.1, 1));
        Assert.Throws<JYDriverException>(() => new COPulse(COPulseType.DutyCycleFrequency, 100, 0, 1));
        Assert.Throws<JYDriverException>(() => new COPulse(COPulseType.DutyCycleFrequency, 100, 1, 1));
    }
}

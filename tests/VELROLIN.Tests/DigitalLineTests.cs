/*
 * Tests digital output lines read back through digital input lines of the same numbers. Both tasks
 * address lines by number, so values match by line rather than by position. Only a started input
 * task may be read.
 */
using VELROLIN;
using Xunit;

public class DigitalLineTests
{
    [Fact]
    public void LinesWrittenBeforeAndAfterStartReadBackThroughDI()
    {
        var output = new VELROLINDOTask();
        var input = new VELROLINDITask();
        output.AddChannel(new[] { 3, 5, 6 });
        input.AddChannel(new[] { 6, 3, 5 });
        output.WriteSinglePoint(new[] { true, false, true });
        output.Start();
        input.Start();
        try
        {
            // Twenty slots exceed the three lines, and only the first three are checked.
            var all = new bool[20];
            input.ReadSinglePoint(ref all);
            Assert.Equal(new[] { true, true, false }, all[..3]);

            output.WriteSinglePoint(true, 5);
            bool one = false;
            input.ReadSinglePoint(ref one, 5);
            Assert.True(one);

            output.WriteSinglePoint(new[] { false, false, false });
            input.ReadSinglePoint(ref all);
            Assert.Equal(new[] { false, false, false }, all[..3]);
        }
        finally
        {
            input.Stop();
            output.Stop();
        }
    }

    [Fact]
    public void BufferedLevelsStayWithTheirLinesWhenChannelsChange()
    {
        var output = new VELROLINDOTask();
        var input = new VELROLINDITask();
        output.AddChannel(new[] { 0, 1, 2 });
        input.AddChannel(new[] { 1, 2 });
        output.WriteSinglePoint(true, 1);
        output.RemoveChannel(0);
        output.Start();
        input.Start();
        try
        {
            var all = new bool[2];
            input.ReadSinglePoint(ref all);
            Assert.Equal(new[] { true, false }, all);
        }
        finally
        {
            input.Stop();
            output.Stop();
        }
    }

    [Fact]
    public void StopReleasesTheLines()
    {
        var output = new VELROLINDOTask();
        var input = new VELROLINDITask();
        output.AddChannel(2);
        input.AddChannel(2);
        output.WriteSinglePoint(true, 2);
        output.Start();
        input.Start();
        bool level = false;
        input.ReadSinglePoint(ref level, 2);
        Assert.True(level);
        // Stopping the output releases the line, which then reads low.
        output.Stop();
        input.ReadSinglePoint(ref level, 2);
        Assert.False(level);
        input.Stop();
    }

    [Fact]
    public void BadLinesAndReadsBeforeStartAreRefused()
    {
        var output = new VELROLINDOTask();
        var input = new VELROLINDITask();
        Assert.Throws<JYDriverException>(() => output.AddChannel(16));
        Assert.Throws<JYDriverException>(() => input.AddChannel(new[] { 1, -1 }));
        Assert.Throws<JYDriverException>(() => output.WriteSinglePoint(true, 4));

        bool level = false;
        // Unlike analog single-point reads, a digital read before Start is refused.
        var ex = Assert.Throws<JYDriverException>(() => input.ReadSinglePoint(ref level, 1));
        Assert.Equal((int)JYDriverExceptionPublic.TaskHasNotStarted, ex.ErrorCode);
    }
}

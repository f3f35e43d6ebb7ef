/*
 * Tests Record mode, where an analog input task streams two channels at 1000 Hz to a file while it
 * runs. The file is read back as raw doubles interleaved by channel. A finite record's
 * GetRecordStatus is polled until it reports done. GetRecordPreviewData shows recent samples
 * during recording, and errors from the file-writing thread surface through GetRecordStatus.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using VELROLIN;
using Xunit;

public class RecordTests
{
    static VELROLINAITask NewRecord(RecordMode mode, string path)
    {
        var task = AnalogInputTests.NewTask(AIMode.Record, 1000, 0, 1);
        task.Record.Mode = mode;
        task.Record.FilePath = path;
        return task;
    }

    /// <summary>
    /// Reads the file bytes as doubles in native byte order with no header, the layout the
    /// assertions expect.
    /// </summary>
    static double[] ReadFile(string path)
    {
        byte[] bytes = File.ReadAllBytes(path);
        var values = new double[bytes.Length / sizeof(double)];
        Buffer.BlockCopy(bytes, 0, values, 0, bytes.Length);
        return values;
    }

    [Fact]
    public void FiniteRecordsWriteTheLevelsAndAShorterOneReplacesTheFile()
    {
        AnalogInputTests.SetLevels(1.25, -0.75);
        string path = Path.GetTempFileName();
        var task = NewRecord(RecordMode.Finite, path);
        // Length is in seconds: 0.5 s gives 500 samples per channel (1000 values) and 0.2 s gives
        // 400 values. The second run overwrites the file rather than appending to it.
        foreach (double length in new[] { 0.5, 0.2 })
        {
            task.Record.Length = length;
            task.Start();
            double recorded = 0;
            bool done = false;
            var watch = Stopwatch.StartNew();
            // Status is polled every 50 ms for up to 30 s, and recorded holds the seconds written
            // so far.
            while (!done && watch.ElapsedMilliseconds < 30000)
            {
                Thread.Sleep(50);
                task.GetRecordStatus(out recorded, out done);
            }
            task.Stop();
            Assert.True(done);
            Assert.Equal(length, recorded, 9);

            double[] values = ReadFile(path);
            Assert.Equal((int)(1000 * length) * 2, values.Length);
            for (int i = 0; i < values.Length; i += 2)
            {
                Assert.Equal(new[] { 1.25, -0.75 }, new[] { values[i], values[i + 1] });
            }
        }
        File.Delete(path);
    }

    [Fact]
    public void InfiniteRecordPreviewsRecentSamplesAndWritesWholeBlocksUntilStop()
    {
        AnalogInputTests.SetLevels(0.5, 4.0);
        string path = Path.GetTempFileName();
        var task = NewRecord(RecordMode.Infinite, path);
        var preview = new double[20, 2];
        var flat = new double[40];
        task.Start();
        try
        {
            var watch = Stopwatch.StartNew();
            do
            {
                Thread.Sleep(50);
                // Both buffers are reset to NaN before each pass, so any NaN left shows a slot the
                // preview did not fill.
                Fill(preview, double.NaN);
                Array.Fill(flat, double.NaN);
                // Here 5 and 3 are samples per channel: the 2D buffer gets 5 rows and the flat one
                // 6 interleaved values.
                task.GetRecordPreviewData(ref preview, 5, 1000);
                task.GetRecordPreviewData(ref flat, 3, 1000);
            }
            while ((double.IsNaN(preview[4, 1]) || double.IsNaN(flat[5])) && watch.ElapsedMilliseconds < 30000);

            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(new[] { 0.5, 4.0 }, new[] { preview[i, 0], preview[i, 1] });
            }
            Assert.True(double.IsNaN(preview[5, 0]));
            Assert.Equal(new[] { 0.5, 4.0, 0.5, 4.0, 0.5, 4.0 }, flat[..6]);
            Assert.True(double.IsNaN(flat[6]));
        }
        finally
        {
            task.Stop();
        }
        long length = new FileInfo(path).Length;
        Assert.True(length > 0);
        // The file grows in whole blocks of 100 samples per channel, 1600 bytes, so its length
        // stays a multiple of that.
        Assert.Equal(0, length % (100 * 2 * sizeof(double)));
        File.Delete(path);
    }

    [Fact]
    public void PreviewOutsideRecordModeOrBeforeStartIsRefused()
    {
        var buf = new double[10, 2];
        var continuous = AnalogInputTests.NewTask(AIMode.Continuous, 1000, 0, 1);
        // With no path set, the record file defaults to the current directory.
        Assert.Equal(Environment.CurrentDirectory, Path.GetDirectoryName(continuous.Record.FilePath));
        // Preview is only allowed in Record mode, and there only after Start.
        var ex = Assert.Throws<JYDriverException>(() => continuous.GetRecordPreviewData(ref buf, 5, 100));
        Assert.Equal((int)JYDriverExceptionPublic.OnlySupportRecordMode, ex.ErrorCode);

        var record = NewRecord(RecordMode.Finite, Path.GetTempFileName());
        ex = Assert.Throws<JYDriverException>(() => record.GetRecordPreviewData(ref buf, 5, 100));
        Assert.Equal((int)JYDriverExceptionPublic.TaskHasNotStarted, ex.ErrorCode);
        File.Delete(record.Record.FilePath);
    }

    [Fact]
    public void AWriterThreadErrorComesOutOfGetRecordStatus()
    {
        string path = Path.GetTempFileName();
        var task = NewRecord(RecordMode.Infinite, path);
        task.Start();
        // Releasing the card under a running record makes the writer fail with an invalid handle.
        task.Device.Release();
        JYDriverException ex = null;
        var watch = Stopwatch.StartNew();
        while (ex == null && watch.ElapsedMilliseconds < 30000)
        {
            Thread.Sleep(50);
            ex = Record.Exception(() => task.GetRecordStatus(out _, out _)) as JYDriverException;
        }
        Assert.Equal(-10009, ex.ErrorCode);
        Assert.Equal("Error_DeviceHandleInvalid", ex.Message);
        // Stop on the failed task throws as well.
        Assert.Throws<JYDriverException>(() => task.Stop());
        File.Delete(path);
    }

    /// <summary>
    /// Sets every element of a 2D array, which Array.Fill cannot take.
    /// </summary>
    static void Fill(double[,] buf, double value)
    {
        for (int i = 0; i < buf.GetLength(0); i++)
        {
            for (int j = 0; j < buf.GetLength(1); j++)
            {
                buf[i, j] = value;
            }
        }
    }
}

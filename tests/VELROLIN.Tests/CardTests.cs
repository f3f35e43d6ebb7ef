/*
 * Tests how tasks share card objects. Tasks opened by index share one Device, and tasks opened by
 * alias share another. Release closes one of them, so the next task of that kind opens a new
 * object.
 */
using VELROLIN;
using Xunit;

public class CardTests
{
    [Fact]
    public void OpensByIndexAndByAliasAndReadsTheSerial()
    {
        var byIndex = new VELROLINDOTask();
        var byAlias = new VELROLINDITask("Dev1");
        Assert.Equal("SIM0000001", byIndex.Device.SerialNumber);
        Assert.Equal("SIM0000001", byAlias.Device.SerialNumber);
        Assert.Same(byIndex.Device, new VELROLINDITask().Device);
    }

    [Fact]
    public void ReleaseClosesTheCardAndTheNextTaskOpensItAgain()
    {
        var device = new VELROLINAOTask().Device;
        // Release returns 0 even when repeated. After it, the old object's handle is invalid and
        // reads fail with -10009.
        Assert.Equal(0, device.Release());
        var ex = Assert.Throws<JYDriverException>(() => device.SerialNumber);
        Assert.Equal(-10009, ex.ErrorCode);
        Assert.Equal("Error_DeviceHandleInvalid", ex.Message);
        Assert.Equal(0, device.Release());

        var reopened = new VELROLINAOTask().Device;
        Assert.NotSame(device, reopened);
        Assert.Equal("SIM0000001", reopened.SerialNumber);
    }

    [Fact]
    public void CardsOpenedByAliasAndByNumberAreKeptApartAndReleasedApart()
    {
        // Both cards are released first, so the objects below are freshly opened.
        new VELROLINDITask("Dev1").Device.Release();
        new VELROLINDOTask().Device.Release();
        var byAlias = new VELROLINDITask("Dev1").Device;
        var byIndex = new VELROLINDOTask().Device;
        Assert.NotSame(byAlias, byIndex);

        // Releasing the index card leaves the alias card's object in place.
        Assert.Equal(0, byIndex.Release());
        Assert.Equal("SIM0000001", new VELROLINDOTask().Device.SerialNumber);
        Assert.Same(byAlias, new VELROLINDITask("Dev1").Device);
    }

    [Fact]
    public void UnknownAliasIsRefused()
    {
        // The error message names the unknown alias.
        var ex = Assert.Throws<JYDriverException>(() => new VELROLINDOTask("NoSuchCard"));
        Assert.Contains("NoSuchCard", ex.Message);
    }
}

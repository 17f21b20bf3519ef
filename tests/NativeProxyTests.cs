using System.IO;
using WELVANO;
using Xunit;

public class NativeProxyTests : DataFolder
{
    [Fact]
    public void TakeImageLeavesImageAtPath()
    {
        string path = persistentDataPath + "/screenshot.pgm";
        NativeProxy.DoTakeImage(path);
        // This checks only that the file exists, not what the image holds.
        Assert.True(File.Exists(path));
    }
}

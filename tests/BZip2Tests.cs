using System.IO;
using System.Text;
using WELVANO.ICSharpCode.SharpZipLib.BZip2;
using Xunit;

public class BZip2Tests
{
    [Fact]
    public void CompressThenDecompressGivesTheInputBack()
    {
        // A long run of one byte plus a tail of other text must both come back exactly.
        byte[] input = Encoding.UTF8.GetBytes(new string('a', 5000) + "profile data");
        MemoryStream compressed = new MemoryStream();
        BZip2.Compress(new MemoryStream(input), compressed, false, 9);
        MemoryStream output = new MemoryStream();
        BZip2.Decompress(new MemoryStream(compressed.ToArray()), output, true);
        Assert.Equal(input, output.ToArray());
    }
}

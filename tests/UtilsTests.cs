using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using WELVANO;
using Xunit;

public class UtilsTests : DataFolder
{
    static byte[] Zip(params string[] names)
    {
        MemoryStream data = new MemoryStream();
        using (ZipOutputStream zip = new ZipOutputStream(data))
        {
            foreach (string name in names)
            {
                zip.PutNextEntry(new ZipEntry(name));
                // Names ending in a slash are directory entries and get no content.
                if (name.EndsWith("/"))
                {
                    continue;
                }
                byte[] content = Encoding.UTF8.GetBytes("content of " + name);
                zip.Write(content, 0, content.Length);
            }
        }
        return data.ToArray();
    }

    [Fact]
    public void UnzipExtractsIntoScriptDataPathWithDirectoryEntriesAndSkipsEntriesLeavingIt()
    {
        // If extracted, ../escaped.lua would land in RootPath, the parent of ScriptDataPath. The
        // test checks that it is skipped.
        WELVANOUtils.Unzip(Zip("lua/", "lua/main.lua", "../escaped.lua"));
        Assert.Equal("content of lua/main.lua", File.ReadAllText(WELVANOConfig.ScriptDataPath + "/lua/main.lua"));
        Assert.False(File.Exists(WELVANOConfig.RootPath + "/escaped.lua"));
    }

    [Fact]
    public void PackZipsProfileData()
    {
        File.WriteAllText(WELVANOConfig.ProfileDataPath + "/run.txt", "sample Main 1.5");
        WELVANOUtils.Pack();
        // The zip holds each profile file at the top level under its bare name.
        using (ZipFile zip = new ZipFile(WELVANOConfig.RootPath + "/AppleAppData.zip"))
        {
            ZipEntry entry = zip.GetEntry("run.txt");
            Assert.Equal("sample Main 1.5", new StreamReader(zip.GetInputStream(entry)).ReadToEnd());
        }
    }

    [Fact]
    public async Task SendUploadsPackedDataToDataServer()
    {
        File.WriteAllText(WELVANOConfig.ProfileDataPath + "/run.txt", "value fps 60");
        WELVANOUtils.Pack();
        WELVANOConfig.DataServerIp = "127.0.0.1";
        TcpListener listener = new TcpListener(IPAddress.Loopback, Client.Port);
        listener.Start();
        try
        {
            // Send runs on another task while this thread accepts and reads, and the await waits
            // for it to end.
            Task send = Task.Run(() => WELVANOUtils.Send("run1_"));
            using (TcpClient client = listener.AcceptTcpClient())
            using (BinaryReader reader = new BinaryReader(client.GetStream()))
            {
                // The name is the prefix run1_ followed by the zip's file name.
                Assert.Equal("run1_AppleAppData.zip", reader.ReadString());
                byte[] data = reader.ReadBytes((int)reader.ReadInt64());
                Assert.Equal(File.ReadAllBytes(WELVANOConfig.RootPath + "/AppleAppData.zip"), data);
            }
            await send;
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void SendWithoutZipSendsNothing()
    {
        WELVANOConfig.DataServerIp = "127.0.0.1";
        TcpListener listener = new TcpListener(IPAddress.Loopback, Client.Port);
        listener.Start();
        try
        {
            // With no AppleAppData.zip packed, Send must not even open a connection, which Pending
            // checks.
            WELVANOUtils.Send("run1_");
            Assert.False(listener.Pending());
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void ParseConfigSkipsCommentsAndEmptyLines()
    {
        // Only lines starting with two slashes are dropped, so an indented one stays. Blank lines
        // are dropped too.
        byte[] cfg = Encoding.UTF8.GetBytes("// comment\nfirst\n\n  // kept\nlast\n");
        Assert.Equal(new[] { "first", "  // kept", "last" }, WELVANOUtils.ParseConfig(cfg));
        // Null input gives null, not an empty array.
        Assert.Null(WELVANOUtils.ParseConfig(null));
    }
}

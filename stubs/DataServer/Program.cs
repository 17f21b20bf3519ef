// Stand-in for the data server that receives the profile data: listens on 127.0.0.1 on Client.Port,
// saves each upload under its name in the folder given on the command line, prints the name and the
// size, and goes on listening until stopped.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

class Program
{
    static void Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : "uploads";
        Directory.CreateDirectory(folder);
        TcpListener listener = new TcpListener(IPAddress.Loopback, WELVANO.Client.Port);
        listener.Start();
        Console.WriteLine("Data server stand-in listening on 127.0.0.1:" + WELVANO.Client.Port + ", saving to " + Path.GetFullPath(folder));
        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (BinaryReader reader = new BinaryReader(client.GetStream()))
            {
                try
                {
                    string name = Path.GetFileName(reader.ReadString());
                    byte[] data = reader.ReadBytes((int)reader.ReadInt64());
                    File.WriteAllBytes(Path.Combine(folder, name), data);
                    Console.WriteLine(name + " " + data.Length + " bytes");
                }
                catch (IOException e)
                {
                    Console.Error.WriteLine("Upload failed: " + e.Message);
                }
            }
        }
    }
}

using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace WELVANO
{
    /// <summary>
    /// Uploads one file to the data server: the upload's name (prefix and file name), then the
    /// file's length and bytes. A failure is logged, not thrown.
    /// </summary>
    public class Client
    {
        public const int Port = 8060;

        String filePath;
        String prefix;
        String ip;

        public Client(String filePath, String prefix, String ip)
        {
            this.filePath = filePath;
            this.prefix = prefix;
            this.ip = ip;
        }

        public void SendFile()
        {
            try
            {
                byte[] data = File.ReadAllBytes(filePath);
                using (TcpClient tcpClient = new TcpClient(ip, Port))
                using (BinaryWriter writer = new BinaryWriter(tcpClient.GetStream()))
                {
                    writer.Write(prefix + Path.GetFileName(filePath));
                    writer.Write((long)data.Length);
                    writer.Write(data);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Send file failed ! " + e.Message);
            }
        }
    }
}

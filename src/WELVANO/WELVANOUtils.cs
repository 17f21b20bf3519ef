using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace WELVANO
{
    public static class WELVANOUtils
    {
        public static void Unzip(byte[] data)
        {
            using (ZipFile zipFile = new ZipFile(new MemoryStream(data)))
            {
                foreach (ZipEntry zipEntry in zipFile.OfType<ZipEntry>())
                {
                    String filePath = Path.Combine(WELVANOConfig.ScriptDataPath, zipEntry.Name);
                    // Entries whose name resolves outside ScriptDataPath, such as "../x", are
                    // skipped silently, not extracted.
                    if (!IsInsideFolder(WELVANOConfig.ScriptDataPath, filePath))
                    {
                        continue;
                    }
                    String directory = Path.GetDirectoryName(filePath);

                    if (directory.Length > 0)
                    {
                        Directory.CreateDirectory(directory);
                    }

                    // A directory entry ("lua/") only needs its folder, made above.
                    if (zipEntry.IsDirectory)
                    {
                        continue;
                    }

                    byte[] transferBuffer = new byte[4096];

                    using (Stream zipStream = zipFile.GetInputStream(zipEntry))
                    using (FileStream outputStream = File.Create(filePath))
                    {
                        StreamUtils.Copy(zipStream, outputStream, transferBuffer);
                    }
                }
            }

        }

        private static bool IsInsideFolder(String baseFolder, String path)
        {
            // An empty or null base folder means the current directory. The trailing separator
            // keeps "/data/scripts2" from passing as inside "/data/scripts".
            String root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            String fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }

        public static void Pack()
        {
            // Any previous archive is removed first, so the zip holds only the current
            // ProfileDataPath tree, recursed, with no file filter.
            String zipDataPath = WELVANOConfig.RootPath + "/AppleAppData.zip";
            if (File.Exists(zipDataPath))
            {
                File.Delete(zipDataPath);
            }

            FastZip fastZip = new FastZip();
            fastZip.CreateZip(zipDataPath, WELVANOConfig.ProfileDataPath, true, null);
        }

        public static void Send(String prefix)
        {
            String zipDataPath = WELVANOConfig.RootPath + "/AppleAppData.zip";
            // Does nothing when Pack has not produced the archive.
            if (!File.Exists(zipDataPath))
            {
                return;
            }

            Client client = new Client(zipDataPath, prefix, WELVANOConfig.DataServerIp);
            client.SendFile();
        }

        /// <summary>
        /// Null input gives null rather than an empty list. Lines starting with "//" and empty
        /// lines are skipped; other lines are kept untrimmed, so "  // x" is kept.
        /// </summary>
        public static List<String> ParseConfig(byte[] cfg)
        {
            if (cfg == null)
                return null;

            List<String> configs = new List<string>();

            StreamReader reader = new StreamReader(new MemoryStream(cfg));
            String data = reader.ReadLine();
            while (data != null)
            {
                if (data.StartsWith("//") || string.IsNullOrEmpty(data))
                {
                    data = reader.ReadLine();
                }
                else
                {
                    configs.Add(data);
                    data = reader.ReadLine();
                }
            }
            reader.Close();
            return configs;
        }
    }
}

/*
 * Holds global settings: panel geometry derived from the current screen size, server and key
 * strings, and data-folder paths under the app's persistent data path. CheckPath must run before
 * CheckIP or SetSavedIP, because both build the config file path from ConfigPath, which starts
 * empty. CheckIP replaces DllServerIp with the IP stored in that file when one is found.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

namespace WELVANO
{
    public static class WELVANOConfig
    {
        /// <summary>
        /// Recomputed on each access: a 1000-pixel-wide screen gives (int)(1000 * 0.38200003f) =
        /// 382.
        /// </summary>
        public static int groupWidth { get { return (int)(Screen.width * 0.38200003f); } }
        public static int groupHeight { get { return (int)(Screen.height * 0.38200003f); } }
        /// <summary>
        /// Anchors the panel at the top-right corner, with x set to Screen.width minus the panel
        /// width.
        /// </summary>
        public static Rect groupRect { get { return new Rect(Screen.width - groupWidth, 0, groupWidth, groupHeight); } }
        public static Rect groupCoreRect { get { return new Rect(0, 0, groupWidth, groupHeight); } }

        /// <summary>
        /// x and y scale the panel size, so x = 0.5 on a 382-wide panel gives a width of 191.
        /// </summary>
        public static GUILayoutOption[] GetSuitableOption(float x, float y)
        {
            return new GUILayoutOption[]
            {
            GUILayout.Width((int)(WELVANOConfig.groupWidth * x)),
            GUILayout.Height((int)(WELVANOConfig.groupHeight * y)),
            GUILayout.ExpandWidth(true),
            GUILayout.ExpandHeight(true)
            };
        }

        public static string DllServerIp = "0.0.0.0";
        public static string DataServerIp = "0.0.0.0";
        public static string WELVANOPluginVersion = "0.0.0";
        public static string WELVANOKey = "NotSet";
        public static string LuaType = "Default";

        public static string RootPath = string.Empty;
        public static string ConfigPath = string.Empty;
        public static string ProfileDataPath = string.Empty;
        public static string ScriptDataPath = string.Empty;
        public static string ConfigFileName = "/WELVANOServer.config";

        public static void CheckPath()
        {
            // RootPath is rebuilt from persistentDataPath on each call, so calling CheckPath twice
            // does not append the folder name twice.
            RootPath = Application.persistentDataPath;
            RootPath += "/WELVANO-DataCenter";
            if (!Directory.Exists(RootPath))
            {
                Directory.CreateDirectory(RootPath);
            }
            ConfigPath = RootPath + "/ConfigData";
            if (!Directory.Exists(ConfigPath))
            {
                Directory.CreateDirectory(ConfigPath);
            }
            ProfileDataPath = RootPath + "/ProfileData";
            if (!Directory.Exists(ProfileDataPath))
            {
                Directory.CreateDirectory(ProfileDataPath);
            }
            ScriptDataPath = RootPath + "/ScriptData";
            if (!Directory.Exists(ScriptDataPath))
            {
                Directory.CreateDirectory(ScriptDataPath);
            }
        }

        public static void CheckWELVANOKey(string key)
        {
            // Only logs an error; the key is neither rejected nor changed.
            if (!Regex.IsMatch(key, @"^[A-Za-z0-9]+$"))
            {
                Debug.LogError("WELVANO Key should contains only digits and letters. Please check the welvano key.");
            }
        }

        public static void CheckIP()
        {
            string savedIP = GetSavedIP();

            if(!string.IsNullOrEmpty(savedIP))
                DllServerIp = savedIP;
        }

        private static string GetSavedIP()
        {
            string ip = string.Empty;
            string filePath = ConfigPath + ConfigFileName;
            if (File.Exists(filePath))
            {
                string[] configFileLines = File.ReadAllLines(filePath);
                if (configFileLines.Length > 0)
                {
                    // Only a first line of four dot-separated parts is accepted, such as a.b.c.d;
                    // the parts are not checked to be numbers.
                    string[] splits = configFileLines[0].Split('.');
                    if (splits.Length == 4)
                        ip = configFileLines[0];
                }
            }

            return ip;
        }

        public static bool SetSavedIP(string ip)
        {
            string filePath = ConfigPath + ConfigFileName;
            try
            {
                // File.CreateText overwrites any existing file, so the stored IP is replaced; any
                // exception, such as a missing ConfigData folder, returns false.
                StreamWriter sw = File.CreateText(filePath);
                sw.WriteLine(ip);
                sw.Close();
            }
            catch(Exception)
            {
                Debug.LogError("Set Saved IP failed !");
                return false;
            }

            return true;
        }
    }
}

using System;
using System.IO;
using UnityEngine;
using WELVANO;
using Xunit;

public class ConfigTests : DataFolder
{
    [Fact]
    public void CheckPathLaysOutDataFolders()
    {
        string root = persistentDataPath + "/WELVANO-DataCenter";
        Assert.Equal(root, WELVANOConfig.RootPath);
        Assert.True(Directory.Exists(root + "/ConfigData"));
        Assert.True(Directory.Exists(root + "/ProfileData"));
        Assert.True(Directory.Exists(root + "/ScriptData"));
    }

    [Fact]
    public void SavedIPIsReadBackOnlyWithFourParts()
    {
        // The reset comes first, so the assertion proves the value came from the saved IP.
        WELVANOConfig.DllServerIp = "0.0.0.0";
        Assert.True(WELVANOConfig.SetSavedIP("10.1.2.3"));
        WELVANOConfig.CheckIP();
        Assert.Equal("10.1.2.3", WELVANOConfig.DllServerIp);

        // CheckIP does not take a three-part address, so the earlier four-part one stays.
        WELVANOConfig.SetSavedIP("10.1.2");
        WELVANOConfig.CheckIP();
        Assert.Equal("10.1.2.3", WELVANOConfig.DllServerIp);
    }

    [Fact]
    public void KeyCheckLogsOnlyKeysOfOtherCharacters()
    {
        // Console.Error is swapped because Debug.LogError writes there. The finally block restores
        // it for later tests.
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            WELVANOConfig.CheckWELVANOKey("Abc123");
            Assert.Equal("", log.ToString());
            WELVANOConfig.CheckWELVANOKey("abc-123");
            Assert.Contains("WELVANO Key", log.ToString());
        }
        finally
        {
            Console.SetError(stderr);
        }
    }

    [Fact]
    public void PanelLayoutFollowsScreenSize()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        // At 1920x1080 the 733x412 panel sits at the right edge: 1920 - 733 = 1187.
        Assert.Equal(new Rect(1187, 0, 733, 412), WELVANOConfig.groupRect);
        Assert.Equal(new Rect(0, 0, 733, 412), WELVANOConfig.groupCoreRect);

        GUILayoutOption[] options = WELVANOConfig.GetSuitableOption(0.5f, 0.5f);
        // These are half of the 733x412 panel, with 366.5 giving 366, followed by both expand
        // flags.
        Assert.Equal(new object[] { 366f, 206f, true, true }, Array.ConvertAll(options, o => o.value));
    }
}

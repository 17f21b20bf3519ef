using System.IO;
using System.Linq;
using UnityEngine;
using WELVANO;
using Xunit;

public class ProfilerTests : DataFolder
{
    class Player
    {
        public int hp = 100;
        public static bool paused = true;
    }

    WELVANOProfiler Start()
    {
        // Statics outlive a test. Clearing the engine's profiler keeps calls from reaching an
        // earlier test's closed writer.
        WELVANOEngine.Set(null);
        WELVANOConfig.DataServerIp = "127.0.0.1";
        // With deltaTime 1 and interval 1, one Update writes each registered field.
        Time.deltaTime = 1f;
        return new WELVANOProfiler();
    }

    static string[] Quit(WELVANOProfiler profiler)
    {
        profiler.OnApplicationQuit();
        Assert.True(File.Exists(WELVANOConfig.RootPath + "/AppleAppData.zip"));
        // Single asserts that the run wrote exactly one file.
        return File.ReadAllLines(Directory.GetFiles(WELVANOConfig.ProfileDataPath).Single());
    }

    [Fact]
    public void RecordsWhatGameCodeDidThroughEngine()
    {
        WELVANOProfiler profiler = Start();
        // This registration comes before Awake hands the profiler to the engine, and is still
        // recorded.
        WELVANOEngine.Register(typeof(Player), "paused", 1f);
        profiler.Awake();
        Player player = new Player();
        WELVANOEngine.Register(player, "player", "hp", 1f);

        WELVANOEngine.PushSample("Frame");
        WELVANOEngine.LogValue("position", new Vector3(1, 2.5f, 3));
        WELVANOEngine.LogValue("fps", 60);
        WELVANOEngine.PopSample();
        player.hp = 90;
        profiler.Update();

        string[] lines = Quit(profiler);
        Assert.Equal("value position 1 2.5 3", lines[0]);
        Assert.Equal("value fps 60", lines[1]);
        Assert.StartsWith("sample Frame ", lines[2]);
        // Fields come last because Update runs after the pop. The static field takes the nested
        // type's full name, joined with a plus sign.
        Assert.Equal(new[] { "field ProfilerTests+Player.paused True", "field player.hp 90" }, lines.Skip(3));
    }

    [Fact]
    public void FieldIsRecordedOnceItsIntervalHasPassedAndFailedInitIsNotKept()
    {
        WELVANOProfiler profiler = Start();
        profiler.Awake();
        Player player = new Player();
        profiler.Register(player, "player", "missing", 1f);
        profiler.Register(player, "player", "hp", 2.5f);
        profiler.Update();
        profiler.Update();
        profiler.Update();
        profiler.Update();

        // Four Updates of 1 against 2.5 write hp once, on the third. The missing field was never
        // kept.
        Assert.Equal(new[] { "field player.hp 100" }, Quit(profiler));
    }

    [Fact]
    public void NestedSamplesCloseInOrder()
    {
        WELVANOProfiler profiler = Start();
        profiler.Awake();
        profiler.PushSample("Outer");
        profiler.PushSample("Inner");
        profiler.PopSample();
        profiler.PopSample();

        string[] lines = Quit(profiler);
        // Inner pops first, so its line comes first.
        Assert.StartsWith("sample Inner ", lines[0]);
        Assert.StartsWith("sample Outer ", lines[1]);
    }
}

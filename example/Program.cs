// Does the engine's part and no more: sets what the engine would set, creates the profiler and calls
// its lifecycle methods over a few frames, while a little game code uses WELVANOEngine.
using System;
using UnityEngine;
using WELVANO;

class Player
{
    public int hp = 100;
    public Vector3 position;
}

class Game
{
    static float speed = 1f;

    static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : "example-data";
        WELVANOConfig.DataServerIp = "127.0.0.1";

        // Game code registers its fields before the profiler exists.
        Player player = new Player();
        WELVANOEngine.Register(player, "player", "hp", 0.1f);
        WELVANOEngine.Register(player, "player", "position", 0.1f);
        WELVANOEngine.Register(typeof(Game), "speed", 0.2f);

        WELVANOProfiler profiler = new WELVANOProfiler();
        profiler.Awake();
        for (int frame = 0; frame < 5; frame++)
        {
            Time.deltaTime = 0.1f;
            WELVANOEngine.PushSample("Frame");
            player.hp -= 10;
            player.position.x += 1;
            speed *= 2;
            WELVANOEngine.LogValue("frame", frame);
            WELVANOEngine.PopSample();
            profiler.Update();
        }
        profiler.OnApplicationQuit();

        Console.WriteLine("Profile data: " + WELVANOConfig.ProfileDataPath);
        Console.WriteLine("Zip sent to " + WELVANOConfig.DataServerIp + ": " + WELVANOConfig.RootPath + "/AppleAppData.zip");
    }
}

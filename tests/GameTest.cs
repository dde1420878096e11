using System;
using System.IO;
using Assets.Script.Main;
using Host;
using UnityEngine.StandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts a new world: no objects, no saves, a fresh profile, a seeded Random, and the
    /// host's scene builders.
    /// </summary>
    public abstract class GameTest
    {
        protected static readonly string Saves = Path.Combine(Path.GetTempPath(), "dwarf-tests-" + Environment.ProcessId);

        static GameTest()
        {
            ResourceFiles.Root = Path.Combine(Path.GetDirectoryName(Here()), "..", "src", "Assets", "Resources");
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Saves);
            Scenes.Install();
        }

        protected GameTest()
        {
            Engine.Reset();
            if (Directory.Exists(Saves)) Directory.Delete(Saves, true);
            GameManager.Instance.UserInfo = null;
            GameManager.Instance.PlayerInfo = null;
            Assets.Script.Common.Global.BuildingList = null;
            UnityEngine.Random.InitState(7);
        }

        static string Here([System.Runtime.CompilerServices.CallerFilePath] string path = "") => path;

        protected static string SaveFile(string name) => Path.Combine(Saves, "Save", name);

        /// <summary>Starts the program at the main menu, as the host does.</summary>
        protected static void Start()
        {
            Engine.Open("MainMenu");
            Engine.Run(Commands.Settle);
        }

        protected static string Do(string command) => Commands.Do(command);
    }
}

using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the game afresh through the example host: a new engine, empty saved data,
    /// a fresh Photon server and clan server, then the Home scene.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "game-tests-prefs.json"));
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            PhotonNetwork.Reset();
            DungRequestBehaviour.Reset();
            ClanHomeManager.popup.Clear();
            GAMESTATE.user_id = "u1";
            UnityEngine.Random.InitState(7);
            Host.Start();
        }

        /// <summary>
        /// Quits and starts the game again on the saved data, as changed by the given action.
        /// </summary>
        protected static void Restart(Action changeSavedData = null)
        {
            Engine.Reset();
            if (changeSavedData != null)
            {
                changeSavedData();
            }
            Host.Start();
        }

        /// <summary>
        /// What the game prints while the action runs.
        /// </summary>
        protected static string Output(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return captured.ToString();
        }

        protected static T Find<T>(int index = 0) where T : Component
        {
            return (T)Host.Find(typeof(T).Name, index);
        }

        /// <summary>
        /// Runs a host command line (and its frame), as a player types it.
        /// </summary>
        protected static void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Host.Execute(line);
            }
        }
    }
}

using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Points the save at a fresh temporary folder; the tests share one player loop, so they run one at a time.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Directory.CreateDirectory(SaveDir);
            Environment.SetEnvironmentVariable(Application.DataPathVariable, SaveDir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(Application.DataPathVariable, null);
            try { Directory.Delete(SaveDir, true); } catch (IOException) { }
        }
    }
}

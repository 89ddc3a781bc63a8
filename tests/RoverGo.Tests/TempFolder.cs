using System;
using System.IO;
using UnityEngine;

namespace RoverGo.Tests
{
    /// <summary>
    /// A fresh engine whose persistent data folder is new and empty, with the shipped streaming
    /// assets beside the tests.
    /// </summary>
    public class TempFolder : IDisposable
    {
        public TempFolder()
        {
            EngineHost.Reset();
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "RoverGoTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Application.persistentDataPath = Path;
            Application.streamingAssetsPath = System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        public string Path { get; }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}

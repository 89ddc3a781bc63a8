// Starts the game's building scene and reads user actions from standard input, one a line.
using System;
using System.IO;

namespace RoverGo.Examples
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no argument, the scene saves under a fixed folder in the system temp path.
            var persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "RoverGoBuildingScene");
            var scene = BuildingScene.Load(persistentDataPath);
            Console.WriteLine(scene.Describe());
            string line;
            // The loop ends at end of input, where ReadLine gives null. Blank lines are skipped
            // without a new description.
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                try
                {
                    scene.Do(line);
                }
                catch (Exception exception)
                {
                    // A failed action is reported and the loop carries on. When the exception
                    // wraps an inner one, the inner message is shown.
                    Console.WriteLine((exception.InnerException ?? exception).Message);
                }
                Console.WriteLine(scene.Describe());
            }
        }
    }
}

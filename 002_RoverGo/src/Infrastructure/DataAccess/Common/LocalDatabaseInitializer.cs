/*
 * Copies the shipped configuration database from streaming assets into persistent data,
 * overwriting any existing copy. It runs as a coroutine so that the Android read can be awaited
 * across frames.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace RoverGo.Infrastructure.DataAccess.Common
{
	public class LocalDatabaseInitializer
    {
        private readonly IDatabasePathProvider _databasePathProvider;

        public LocalDatabaseInitializer(IDatabasePathProvider databasePathProvider)
        {
			_databasePathProvider = databasePathProvider;
		}

		public IEnumerator InitializeLocalDatabases()
        {
			yield return CopyConfigurationDbToPersistentDatapath();
        }

        private IEnumerator CopyConfigurationDbToPersistentDatapath()
        {
			var sourceDbPath = _databasePathProvider.SourcePathOfConfigurationDb;
			var targetPath = _databasePathProvider.ConfigurationDbPath;

			if (Application.platform == RuntimePlatform.Android)
            {
				using (var task = new WWW(sourceDbPath))
				{
					// Waits frame by frame until the load is done before writing its bytes.
					yield return new WaitUntil(() => task.isDone);

					File.WriteAllBytes(targetPath, task.bytes);
				}
			}
			else
            {
				File.Copy(sourceDbPath, targetPath, overwrite: true);
			}
		}
    }
}

/*
 * Resolves database file paths from Unity's persistent data and streaming assets folders, which
 * are read once in the constructor. The configuration database ships in a Data folder under
 * streaming assets and is used from its copy in persistent data. The user database lives in
 * persistent data, where a plaintext file, if present, takes priority over the encrypted one.
 */
using System.IO;
using UnityEngine;

namespace RoverGo.Infrastructure.DataAccess.Common
{
	public class DatabasePathProvider : IDatabasePathProvider
	{
        #region Constructors

        public DatabasePathProvider()
		{
			_persistentDataPath = Application.persistentDataPath;
			_streamingAssetsPath = Application.streamingAssetsPath;
		}

        #endregion

        #region Fields

        private readonly string _persistentDataPath;
		private readonly string _streamingAssetsPath;

		private const string DataFolderName = "Data";
		private const string PlainTextConfigurationDbName = "ConfigDb.sqlite";
		private const string EncryptedConfigurationDbName = "EncryptedConfigDb.sqlite";
		private const string PlaintextUserDataDbName = "UserDataDb.sqlite";
		private const string EncryptedUserDataDbName = "EncryptedUserDataDb.sqlite";

		#endregion

		#region Properties

		public string SourcePathOfConfigurationDb
		{
			get
			{
				var folder = Path.Combine(_streamingAssetsPath, DataFolderName);
				return Path.Combine(folder, EncryptedConfigurationDbName);
			}
		}

		public string ConfigurationDbPath
		{
			get
			{
				return Path.Combine(_persistentDataPath, EncryptedConfigurationDbName);
			}
		}

		/// <summary>
		/// Checks the disk on every access: when both UserDataDb.sqlite and
		/// EncryptedUserDataDb.sqlite exist, the plaintext file wins.
		/// </summary>
		public string UserDataDbPath
		{
			get
			{
				if(PlainTextUserDataDbExists)
                {
					return PlaintextUserDataDbPath;
                }
				return EncryptedUserDataDbPath;
			}
		}

		/// <summary>
		/// UserDataDbDataServiceBase uses this to decide whether to key its connection, so the
		/// check must give the same answer as the one inside UserDataDbPath.
		/// </summary>
		public bool PlainTextUserDataDbExists
        {
            get
            {
				return File.Exists(PlaintextUserDataDbPath);
			}
        }

		private string EncryptedUserDataDbPath
        {
			get
            {
				return Path.Combine(_persistentDataPath, EncryptedUserDataDbName);
			}
        }

		private string PlaintextUserDataDbPath
        {
			get
            {
				return Path.Combine(_persistentDataPath, PlaintextUserDataDbName);
			}
        }
        #endregion
    }
}

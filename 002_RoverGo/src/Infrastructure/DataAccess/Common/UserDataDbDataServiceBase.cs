/*
 * Base for services that use the user database. CurrentConnection opens one connection on first
 * use and caches it, while CreateConnection also hands subclasses fresh connections that they own
 * and must dispose.
 */
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Infrastructure.DataAccess.Common
{
	/// <summary>
	/// The base class for data services using the user data database.
	/// </summary>
	public class UserDataDbDataServiceBase: DataServiceBase
	{
        #region Constructors

        protected UserDataDbDataServiceBase(IDatabasePathProvider databasePathProvider)	{
			_databasePathProvider = databasePathProvider;
		}

        #endregion

        #region Fields

        private readonly IDatabasePathProvider _databasePathProvider;
		private SQLiteConnection _connection;
		#endregion

		#region Properties

		protected SQLiteConnection CurrentConnection
		{
			get
			{
                return _connection ?? (_connection = CreateConnection());
			}
		}
		#endregion

		#region Methods

		protected SQLiteConnection CreateConnection()
		{
            var connection = new SQLiteConnection(_databasePathProvider.UserDataDbPath);

			// A plaintext user database is opened without a key; otherwise the encrypted file is
			// keyed, matching the file that UserDataDbPath chose.
			if(!_databasePathProvider.PlainTextUserDataDbExists)
            {
				connection.Key(DatabaseKeyProvider.DatabaseKey);
			}
			
			return connection;
        }

        #endregion
    }
}

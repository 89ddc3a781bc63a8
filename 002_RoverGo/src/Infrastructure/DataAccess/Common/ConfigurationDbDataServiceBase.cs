/*
 * Base for services that read the configuration database. Connection opens one SQLite connection
 * on first use, at the copy under persistent data, keys it with DatabaseKey, and reuses it for the
 * life of the service.
 */
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Infrastructure.DataAccess.Common
{
	/// <summary>
	/// The base class for data services using the configuration database.
	/// </summary>
	public abstract class ConfigurationDbDataServiceBase : DataServiceBase
	{
        #region Constructors

        protected ConfigurationDbDataServiceBase(IDatabasePathProvider databasePathProvider)	{
			_databasePathProvider = databasePathProvider;
		}

        #endregion

        #region Fields

        private readonly IDatabasePathProvider _databasePathProvider;
		private SQLiteConnection _connection;
		#endregion

		#region Properties

		protected SQLiteConnection Connection
		{
			get
			{
                return _connection ?? (_connection = CreateConnection());
			}
		}
        #endregion

        #region Methods

        private SQLiteConnection CreateConnection()
        {
            // ConfigurationDbPath is the persistent copy, so LocalDatabaseInitializer must have
            // copied the file there before the first query.
            var connection = new SQLiteConnection(_databasePathProvider.ConfigurationDbPath);
            connection.Key(DatabaseKeyProvider.DatabaseKey);

            return connection;
        }

        #endregion
    }
}

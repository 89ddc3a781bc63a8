/*
 * Holds the key that both database service bases pass to connection.Key.
 */
namespace RoverGo.Infrastructure.DataAccess.Common
{
    public static class DatabaseKeyProvider
    {
        public static string DatabaseKey = "DATABASE_KEY_PLACEHOLDER";
    }

}

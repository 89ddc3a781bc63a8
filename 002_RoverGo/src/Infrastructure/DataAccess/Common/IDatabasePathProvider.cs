/*
 * Supplies the configuration database path and its source path, the user data database path, and
 * whether a plain-text user data database exists.
 */
namespace RoverGo.Infrastructure.DataAccess.Common
{
    public interface IDatabasePathProvider
    {
        string SourcePathOfConfigurationDb { get; }
        string ConfigurationDbPath { get; }
        string UserDataDbPath { get; }
        bool PlainTextUserDataDbExists { get; }
    }
}

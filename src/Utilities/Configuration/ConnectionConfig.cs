using System.Configuration;

namespace LanroMex.Utilities.Configuration
{
    /// <summary>
    /// The database connection settings: the connection string is the appSetting sqlConString1,
    /// the same one the business layer (Db) reads.
    /// </summary>
    public static class ConnectionConfig
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.AppSettings["sqlConString1"]; }
        }
    }
}

namespace cyteTra.Common
{
    using MySqlConnector;

    /// <summary>
    /// A connection string read from Connections.xml, shared by all callers; Open gives each caller
    /// a connection of its own.
    /// </summary>
    public class MySQLConnection
    {
        public MySQLConnection(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        public MySqlConnection Open()
        {
            MySqlConnection connection = new MySqlConnection(this.ConnectionString);
            connection.Open();
            return connection;
        }
    }
}

/*
 * Looks up a connection by ID, from a default or given configuration path.
 */
namespace cyteTra.Connection
{
    using cyteTra.Common;

    public interface IConnectionProvider
    {
        MySQLConnection GetConnection(int connectionID);

        MySQLConnection GetConnection(string configurationPath, int connectionID);
    }
}

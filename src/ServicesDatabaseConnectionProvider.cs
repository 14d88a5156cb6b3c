/*
 * Hands out MySQLConnection objects built from a Connections.xml file and looked up by connection
 * ID. The file's location comes either from the running WCF service's assembly folder or from the
 * caller. Each file is parsed once, and the resulting ID-to-connection table is cached in a static
 * dictionary shared by all instances and keyed by the file's full path.
 */
namespace cyteTra.Connection.SingleDatabase
{
    using System.Collections.Generic;
    using System.IO;
    using cyteTra.Common;
    using cyteTra.Configuration;
    using cyteTra.Connection.Configuration;
    using System.ServiceModel;

    public class ServicesDatabaseConnectionProvider : ConfigurationProvider, IConnectionProvider
    {
        private const string DatabasePath = "DBRepository";
        private const string ConnectionConfigurationFile = "Connections.xml";
        private ConnectionConfigurationView connectionConfigurationView;
        /// <summary>
        /// Outer key is the full path to Connections.xml and the inner key is the connection ID;
        /// the lock on this dictionary guards every read and write of it.
        /// </summary>
        static Dictionary<string, Dictionary<int, MySQLConnection>> _connections = new Dictionary<string, Dictionary<int, MySQLConnection>>();
        public ServicesDatabaseConnectionProvider()
        {
        }

        public override void Initialize(ConfigurationView configurationView)
        {
            ArgumentValidation.CheckForNullReference(configurationView, "configurationView");
            ArgumentValidation.CheckExpectedType(configurationView, typeof(ConnectionConfigurationView));

            this.connectionConfigurationView = (ConnectionConfigurationView)configurationView;
        }

        public MySQLConnection GetConnection(int connectionID)
        {
            // Requires OperationContext.Current, so it only works inside a WCF operation; for an
            // assembly at C:\svc\bin\Svc.dll the file read is
            // C:\svc\bin\DBRepository\Connections.xml.
            string hostDirectory = Path.GetDirectoryName(OperationContext.Current.Host.Description.ServiceType.Assembly.Location);
            string ConfigurationPath = Path.Combine(hostDirectory, DatabasePath);
            return GetConnection(ConfigurationPath, connectionID);
        }
                
        public MySQLConnection GetConnection(string configurationPath, int connectionID)
        {
            configurationPath = Path.Combine(configurationPath, ConnectionConfigurationFile);
            lock(_connections)
            {
                if (_connections.ContainsKey(configurationPath))
                {
                    return _connections[configurationPath][connectionID];
                }
            }
            // The file is read outside the lock so slow I/O doesn't block other callers; two
            // threads may both parse the same file, and the later table is discarded by the check
            // below.
            MyConnections tempConnections = new MyConnections();
            tempConnections.ReadXml(configurationPath);
            Dictionary<int, MySQLConnection> newConnections = new Dictionary<int, MySQLConnection>();
            foreach (MyConnections.MyConnectionRow dr in tempConnections.MyConnection)
            {
                // Dictionary.Add throws if the file lists the same ConnectionID twice.
                newConnections.Add(dr.ConnectionID, new MySQLConnection(dr.ConnectionString));
            }
            lock(_connections)
            {
                if (!_connections.ContainsKey(configurationPath))
                {
                    _connections.Add(configurationPath, newConnections);
                }
                // An ID missing from the cached table throws KeyNotFoundException here and in the
                // fast path above.
                return _connections[configurationPath][connectionID];
            }
        }
    }
}

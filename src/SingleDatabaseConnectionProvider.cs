/*
 * Hands out MySQLConnection objects by connection ID from one static table. The table is filled
 * once per AppDomain from a Connections.xml file whose folder comes from the DatasetPath app
 * setting, and both GetConnection overloads read that same table.
 */
namespace cyteTra.Connection.SingleDatabase
{
    using System.Collections;
    using System.Configuration;
    using cyteTra.Configuration;
    using cyteTra.Connection.Configuration;
    using cyteTra.Common;

    public class SingleDatabaseConnectionProvider : ConfigurationProvider, IConnectionProvider
    {
        /// <summary>
        /// Runs in the static initializer, so a missing or unreadable file surfaces as a
        /// TypeInitializationException on first use of the class.
        /// </summary>
        private static Hashtable htConnections = SingleDatabaseConnectionProvider.FillConnections();
        private ConnectionConfigurationView connectionConfigurationView;

        public SingleDatabaseConnectionProvider()
        {
        }

        public override void Initialize(ConfigurationView configurationView)
        {
            ArgumentValidation.CheckForNullReference(configurationView, "configurationView");
            ArgumentValidation.CheckExpectedType(configurationView, typeof(ConnectionConfigurationView));

            this.connectionConfigurationView = (ConnectionConfigurationView) configurationView;
        }

        /// <summary>
        /// The connection information is stored in a xml file
        /// </summary>
        private static Hashtable FillConnections()
        {
            // With DatasetPath set to C:\data, this reads C:\data\Connections.xml.
            string Connectionpath = ConfigurationManager.AppSettings.Get("DatasetPath") + "\\Connections.xml";
            MyConnections chdsConnections = new MyConnections();
            Hashtable htConnections = new Hashtable();
            chdsConnections.ReadXml(Connectionpath);

            foreach (MyConnections.MyConnectionRow dr in chdsConnections.MyConnection)
            {
                // Indexer assignment rather than Add, so a repeated ConnectionID keeps the last
                // row's connection.
                htConnections[dr.ConnectionID] = new MySQLConnection(dr.ConnectionString);
            }

            return htConnections;
        }

        public MySQLConnection GetConnection(int connectionID)
        {
            // A Hashtable lookup returns null for an unknown ID instead of throwing.
            return (MySQLConnection)htConnections[connectionID];
        }

        public MySQLConnection GetConnection(string configurationPath, int connectionID)
        {
            // The path argument selects nothing here; every call reads the one shared table.
            return GetConnection(connectionID);
        }
    }
}

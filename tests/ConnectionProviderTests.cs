/*
 * Checks the two connection providers. The single provider reads a fixed file, ignores the path
 * argument and returns null for an unknown ID. The services provider reads Connections.xml from a
 * folder, caches the result, throws for an unknown ID and rejects a repeated ID. The tests also
 * check the WCF route, the binding from entry to provider type and Initialize's argument checks.
 * WriteConnections creates a separate temporary folder for each call.
 */
namespace cyteTra.Connection.SingleDatabase.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using cyteTra.Common;
    using cyteTra.Configuration;
    using cyteTra.Connection.Configuration;
    using cyteTra.Connection.SingleDatabase.Configuration;
    using Xunit;

    [ServiceContract]
    public interface IConnectionService
    {
        [OperationContract]
        string ConnectionString(int connectionID);
    }

    /// <summary>
    /// Builds a new provider on each call and uses the overload with no path, so the result depends
    /// on where that overload looks when it runs inside a WCF operation.
    /// </summary>
    public class ConnectionService : IConnectionService
    {
        public string ConnectionString(int connectionID)
        {
            return new ServicesDatabaseConnectionProvider().GetConnection(connectionID).ConnectionString;
        }
    }

    public class ConnectionProviderTests
    {
        /// <summary>
        /// The connection string expected for ID 2 from the file that the overloads with no path
        /// read. Both the single-provider test and the WCF test use it.
        /// </summary>
        private const string Sample2 = "Server=/run/mysqld/mysqld.sock;User ID=root;Database=information_schema";

        [Fact]
        public void SingleServesAnIdFromTheFileInDatasetPath()
        {
            SingleDatabaseConnectionProvider provider = new SingleDatabaseConnectionProvider();
            MySQLConnection connection = provider.GetConnection(2);
            Assert.Equal(Sample2, connection.ConnectionString);
            // Assert.Same shows that the path argument is ignored and that the same cached object
            // is returned.
            Assert.Same(connection, provider.GetConnection("ignored", 2));
        }

        [Fact]
        public void ServicesReadsAFolderOnceAndServesFromItsCache()
        {
            string folder = WriteConnections(1, 2);
            MySQLConnection connection = new ServicesDatabaseConnectionProvider().GetConnection(folder, 2);
            Assert.Equal("Database=db2", connection.ConnectionString);
            // After the file is deleted, a new provider instance still returns the same object.
            // This shows the cache outlives the instance and is looked up by folder.
            File.Delete(Path.Combine(folder, "Connections.xml"));
            Assert.Same(connection, new ServicesDatabaseConnectionProvider().GetConnection(folder, 2));
        }

        [Fact]
        public void ServicesReadsDBRepositoryBesideTheServiceInsideAWcfOperation()
        {
            Uri address = new Uri("http://127.0.0.1:8731/connections");
            using (ServiceHost host = new ServiceHost(typeof(ConnectionService), address))
            {
                host.AddServiceEndpoint(typeof(IConnectionService), new BasicHttpBinding(), string.Empty);
                host.Open();
                IConnectionService client = ChannelFactory<IConnectionService>.CreateChannel(new BasicHttpBinding(), new EndpointAddress(address));
                Assert.Equal(Sample2, client.ConnectionString(2));
                ((IClientChannel)client).Close();
            }
        }

        [Theory]
        [InlineData(typeof(SingleDatabaseConnectionProviderData), typeof(SingleDatabaseConnectionProvider))]
        [InlineData(typeof(ServicesDatabaseConnectionProviderData), typeof(ServicesDatabaseConnectionProvider))]
        public void AnEntryBindsItsOwnProvider(Type dataType, Type providerType)
        {
            // The type attribute names an unrelated type on purpose. After deserializing, TypeName
            // must still resolve to the data class's own provider, so that attribute must not take
            // effect.
            string entry = "<connectionProvider xmlns=\"http://www.microsoft.com/practices/enterpriselibrary/08-31-2004/connection\" name=\"main\" type=\"System.String\" />";
            ConnectionProviderData data = (ConnectionProviderData)new XmlSerializer(dataType).Deserialize(new StringReader(entry));
            Assert.Equal("main", data.Name);
            ConfigurationProvider provider = (ConfigurationProvider)Activator.CreateInstance(Type.GetType(data.TypeName));
            Assert.IsType(providerType, provider);
            provider.Initialize(new ConnectionConfigurationView());
        }

        [Fact]
        public void AnUnknownIdGivesNullFromSingleAndThrowsFromServices()
        {
            Assert.Null(new SingleDatabaseConnectionProvider().GetConnection(7));
            string folder = WriteConnections(1);
            // The folder holds only ID 1, so asking for 7 throws here, while the single provider
            // returns null for the same ID.
            Assert.Throws<KeyNotFoundException>(() => new ServicesDatabaseConnectionProvider().GetConnection(folder, 7));
        }

        [Fact]
        public void ServicesRefusesARepeatedConnectionId()
        {
            // Two rows with ID 1 make the load fail with ArgumentException.
            string folder = WriteConnections(1, 1);
            Assert.Throws<ArgumentException>(() => new ServicesDatabaseConnectionProvider().GetConnection(folder, 1));
        }

        [Fact]
        public void InitializeRefusesNullAndAViewOfAnotherType()
        {
            foreach (ConfigurationProvider provider in new ConfigurationProvider[] { new SingleDatabaseConnectionProvider(), new ServicesDatabaseConnectionProvider() })
            {
                Assert.Throws<ArgumentNullException>(() => provider.Initialize(null));
                // A plain ConfigurationView is not a ConnectionConfigurationView, so the type
                // check rejects it.
                Assert.Throws<ArgumentException>(() => provider.Initialize(new ConfigurationView()));
            }
        }

        private static string WriteConnections(params int[] ids)
        {
            // A new GUID folder keeps each test's cache entry separate from the others.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // For ids 1 and 2 this writes two rows, with connection strings "Database=db1" and
            // "Database=db2".
            string rows = string.Concat(ids.Select(id => "<MyConnection><ConnectionID>" + id + "</ConnectionID><ConnectionString>Database=db" + id + "</ConnectionString></MyConnection>"));
            File.WriteAllText(Path.Combine(folder, "Connections.xml"), "<MyConnections>" + rows + "</MyConnections>");
            return folder;
        }
    }
}

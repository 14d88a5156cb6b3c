/*
 * Runs the connection providers from the command line. The first argument, "single" or "services",
 * picks a provider entry; its type name is instantiated, initialized and kept in a static field.
 * Each later argument is parsed as a connection ID and passed to Database, and the result is
 * printed. In "services" mode the calls go through a local WCF host and client channel. In the
 * other mode Program calls Database directly.
 */
namespace Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using cyteTra.Common;
    using cyteTra.Configuration;
    using cyteTra.Connection;
    using cyteTra.Connection.Configuration;
    using cyteTra.Connection.SingleDatabase.Configuration;
    using MySqlConnector;

    [ServiceContract]
    public interface IDatabaseService
    {
        [OperationContract]
        string Database(int connectionID);
    }

    /// <summary>
    /// Plays the host: `single|services ID...` creates that provider from its entry and prints the
    /// database of each connection ID, asked through WCF for services.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class Program : IDatabaseService
    {
        /// <summary>
        /// This is static because the WCF host builds its own Program instances from
        /// typeof(Program), so an instance field set in Main would not reach them.
        /// </summary>
        private static IConnectionProvider provider;

        public static void Main(string[] args)
        {
            // The entry's name is the mode word itself. The entry only supplies TypeName, which
            // decides which provider class is created.
            ConnectionProviderData entry = args[0] == "single"
                ? (ConnectionProviderData)new SingleDatabaseConnectionProviderData(args[0], null)
                : new ServicesDatabaseConnectionProviderData(args[0], null);
            ConfigurationProvider created = (ConfigurationProvider)Activator.CreateInstance(Type.GetType(entry.TypeName));
            // Initialize must run before the provider is used, and it must receive a
            // ConnectionConfigurationView: the tests expect null or a plain ConfigurationView to
            // throw.
            created.Initialize(new ConnectionConfigurationView());
            provider = (IConnectionProvider)created;

            IDatabaseService service = new Program();
            ServiceHost host = null;
            if (args[0] == "services")
            {
                Uri address = new Uri("http://127.0.0.1:8732/example");
                host = new ServiceHost(typeof(Program), address);
                host.AddServiceEndpoint(typeof(IDatabaseService), new BasicHttpBinding(), string.Empty);
                host.Open();
                // From here on, calls cross HTTP. Because IncludeExceptionDetailInFaults is on, a
                // server exception arrives as FaultException<ExceptionDetail>.
                service = ChannelFactory<IDatabaseService>.CreateChannel(new BasicHttpBinding(), new EndpointAddress(address));
            }

            foreach (int id in args.Skip(1).Select(int.Parse))
            {
                string database;
                // Only KeyNotFoundException is mapped to "no such connection", which is what the
                // services provider throws for an unknown ID. The single provider returns null
                // instead, and Database passes that null through, so both cases print the same
                // message. For example, "services 1 7" prints "1: name" and then "7: no such
                // connection".
                try
                {
                    database = service.Database(id);
                }
                catch (FaultException<ExceptionDetail> fault) when (fault.Detail.Type == typeof(KeyNotFoundException).FullName)
                {
                    database = null;
                }

                Console.WriteLine(database == null ? id + ": no such connection" : id + ": " + database);
            }

            // host is null when no WCF host was opened.
            host?.Close();
        }

        public string Database(int connectionID)
        {
            MySQLConnection connection = provider.GetConnection(connectionID);
            if (connection == null)
            {
                return null;
            }

            // Each call opens its own connection from the shared connection string, and the using
            // block closes it when the call ends.
            using (MySqlConnection opened = connection.Open())
            {
                return (string)new MySqlCommand("SELECT DATABASE()", opened).ExecuteScalar();
            }
        }
    }
}

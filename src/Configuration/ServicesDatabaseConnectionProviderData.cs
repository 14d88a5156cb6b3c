/*
 * Configuration data that names ServicesDatabaseConnectionProvider as the connection provider to
 * build. It is serialized under the connectionProvider XML root, and only the inherited name is
 * kept from the constructor arguments.
 */
namespace cyteTra.Connection.SingleDatabase.Configuration
{
    using System.Xml.Serialization;
    using cyteTra.Connection.Configuration;

    [XmlRoot("connectionProvider", Namespace = "http://www.microsoft.com/practices/enterpriselibrary/08-31-2004/connection")]
    public class ServicesDatabaseConnectionProviderData : ConnectionProviderData
    {
        public ServicesDatabaseConnectionProviderData()
        {
        }

        public ServicesDatabaseConnectionProviderData(System.String name, System.String storeLocation)
            : base(name)
        {
        }

        [XmlIgnoreAttribute()]
        public override string TypeName
        {
            get { return typeof(ServicesDatabaseConnectionProvider).AssemblyQualifiedName; }
            set { }
        }
    }
}

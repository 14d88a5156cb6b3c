namespace cyteTra.Connection.Configuration
{
    using System.Xml.Serialization;

    /// <summary>
    /// A connectionProvider entry: its name and the provider type that it binds.
    /// </summary>
    public abstract class ConnectionProviderData
    {
        protected ConnectionProviderData()
        {
        }

        protected ConnectionProviderData(string name)
        {
            this.Name = name;
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("type")]
        public abstract string TypeName { get; set; }
    }
}

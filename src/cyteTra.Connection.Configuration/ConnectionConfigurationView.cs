/*
 * A view type that connection providers' Initialize accepts.
 */
namespace cyteTra.Connection.Configuration
{
    using cyteTra.Configuration;

    public class ConnectionConfigurationView : ConfigurationView
    {
    }
}

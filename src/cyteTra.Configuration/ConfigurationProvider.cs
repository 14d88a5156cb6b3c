/*
 * Hosts create a provider from its type name, then call Initialize.
 */
namespace cyteTra.Configuration
{
    public abstract class ConfigurationProvider
    {
        public abstract void Initialize(ConfigurationView configurationView);
    }
}

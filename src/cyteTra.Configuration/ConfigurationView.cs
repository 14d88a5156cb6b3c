namespace cyteTra.Configuration
{
    /// <summary>
    /// What a host hands to a provider's Initialize.
    /// </summary>
    public class ConfigurationView
    {
    }
}

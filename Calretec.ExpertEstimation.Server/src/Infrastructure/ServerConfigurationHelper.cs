namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    /// <summary>
    /// Server switches read from the application configuration.
    /// </summary>
    public static class ServerConfigurationHelper
    {
        /// <summary>
        /// The "Nancy.APIEnabled" setting turns the APIv2 web API on; without it the API modules
        /// register no routes.
        /// </summary>
        public static bool ApiEnabled => ApplicationConfigurationHelper.GetValueOrDefault("Nancy.APIEnabled", false);
    }
}

using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers
{
    /// <summary>
    /// Provides a dictionary of all available variables and the known display text for each as they relate to the current application instance, like the version.
    /// </summary>
    public interface IApplicationDisplayVariablesProvider
	{
        /// <summary>
        /// Gets all available variables as a dictionary with the variable name, such as Version, being the key and the value the display text of that variable.
        /// </summary>
        /// <returns></returns>
        IDictionary<string, string> ResolveAvailableDisplayVariables();
    }
}

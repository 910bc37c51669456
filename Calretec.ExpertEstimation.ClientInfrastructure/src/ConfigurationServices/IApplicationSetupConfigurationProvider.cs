using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ConfigurationServices;

/// <summary>
/// The installation's config.xml, read once; null when there is none.
/// </summary>
public interface IApplicationSetupConfigurationProvider
{
    ExpertEstimationConfigurationFileModel GetConfigurationModel();
}

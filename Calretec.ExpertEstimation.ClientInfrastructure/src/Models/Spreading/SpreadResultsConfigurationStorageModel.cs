/*
 * Adds nothing to GridViewConfigurationStorageModel, but gives spread results grid settings a
 * sealed type of their own.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Spreading;

public sealed class SpreadResultsConfigurationStorageModel : GridViewConfigurationStorageModel
{
}

/*
 * Sealed storage type for direct cost schedule configuration, adding nothing to its base.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule
{
    public sealed class DirectCostScheduleConfigurationStorageModel : CostScheduleConfigurationStorageModelBase
    {
    }
}

/*
 * Sealed storage type for overhead cost schedule configuration, adding nothing to its base.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule
{
    public sealed class OverheadCostScheduleConfigurationStorageModel : CostScheduleConfigurationStorageModelBase
    {
    }
}

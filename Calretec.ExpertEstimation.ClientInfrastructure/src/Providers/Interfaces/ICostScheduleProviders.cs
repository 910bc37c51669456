using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    /// <summary>
    /// The direct cost schedule items of the open project.
    /// </summary>
    public interface IDirectCostScheduleProvider : ICostScheduleProvider<DirectCostScheduleItemDataModel>
    {
    }

    /// <summary>
    /// The overhead cost schedule items of the open project.
    /// </summary>
    public interface IOverheadCostScheduleProvider : ICostScheduleProvider<OverheadCostScheduleItemDataModel>
    {
    }

    /// <summary>
    /// The functions and defines the direct cost schedule's formulas can use.
    /// </summary>
    public interface IDirectCostScheduleFunctionMetadataProvider : ICostScheduleFunctionMetadataProvider
    {
    }

    /// <summary>
    /// The functions and defines the overhead cost schedule's formulas can use.
    /// </summary>
    public interface IOverheadCostScheduleFunctionMetadataProvider : ICostScheduleFunctionMetadataProvider
    {
    }
}

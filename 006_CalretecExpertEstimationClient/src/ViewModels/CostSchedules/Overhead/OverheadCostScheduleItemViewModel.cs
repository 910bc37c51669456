using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead
{
    /// <summary>
    /// One row of the overhead cost schedule grid. Its anticipated rate and total are estimate
    /// fields, read-only when the server says so.
    /// </summary>
    public class OverheadCostScheduleItemViewModel : CostScheduleItemViewModel<OverheadCostScheduleItemDataModel>
    {
        public OverheadCostScheduleItemViewModel(OverheadCostScheduleItemDataModel model) : base(model)
        {
        }

        public EstimateRepresents EstimateRepresents => Model.CostEstimateSummary.CostEstimateRepresents;

        public bool IsAnticipatedRateReadOnly => IsLocked || Model.AreEstimateFieldsReadOnly;

        public bool IsAnticipatedTotalReadOnly => IsLocked || Model.AreEstimateFieldsReadOnly;
    }
}

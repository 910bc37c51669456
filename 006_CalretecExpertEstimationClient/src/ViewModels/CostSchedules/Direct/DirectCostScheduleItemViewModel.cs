using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct
{
    /// <summary>
    /// One row of the direct cost schedule grid.
    /// </summary>
    public class DirectCostScheduleItemViewModel : CostScheduleItemViewModel<DirectCostScheduleItemDataModel>
    {
        public DirectCostScheduleItemViewModel(DirectCostScheduleItemDataModel model) : base(model)
        {
        }

        /// <summary>
        /// What the item's cost estimate stands for (a rate per unit or the item's total).
        /// </summary>
        public EstimateRepresents EstimateRepresents => Model.CostEstimateSummary.CostEstimateRepresents;
    }
}

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.UpdateStrategies
{
    /// <summary>
    /// One row's entered percentage to apply (or restore on undo).
    /// </summary>
    public class UpdateDirectCostScheduleItemSpreadAllocatedPercentage
    {
        public DirectCostScheduleSpreadAllocationsItemViewModel ItemViewModel { get; set; }

        public decimal? PercentageAllocated { get; set; }
    }
}

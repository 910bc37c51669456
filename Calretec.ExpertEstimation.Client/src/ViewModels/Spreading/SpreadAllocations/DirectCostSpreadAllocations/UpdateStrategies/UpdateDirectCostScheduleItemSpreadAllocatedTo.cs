namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.UpdateStrategies
{
    /// <summary>
    /// One row's allocated-to flag to apply (or restore on undo).
    /// </summary>
    public class UpdateDirectCostScheduleItemSpreadAllocatedTo
    {
        public DirectCostScheduleSpreadAllocationsItemViewModel ItemViewModel { get; set; }

        public bool AllocatedTo { get; set; }
    }
}

using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// View ids of the cost estimate screens that own ribbon actions (for RibbonOwnerViewId).
    /// </summary>
    public static class RibbonOwnerView
    {
        public const string DirectCostSchedule = ViewIdReference.DirectCostScheduleCostEstimateViewModelViewId;
    }

    /// <summary>
    /// View id of the (direct cost schedule item) cost estimate screen.
    /// </summary>
    public static class OwnerViewIdConstants
    {
        public const string CostEstimateViewId = ViewIdReference.DirectCostScheduleCostEstimateViewModelViewId;
    }

    /// <summary>
    /// Order of the cost estimate actions inside their ribbon groups.
    /// </summary>
    public enum ActionsPositioningOrdinals
    {
        CreateAction = 0,
        InsertParentLineAction = 1,
        GoToLineAction = 2,
        NextCostEstimateAction = 3,
        OpenColumnChooser = 4,
        OpenCostEstimatePropertiesPane = 5
    }
}

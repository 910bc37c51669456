using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Constants
{
    /// <summary>
    /// Owner view ids the ribbon actions name by their screen; each is the screen's id in
    /// ViewIdReference.
    /// </summary>
    public static class ViewIds
    {
        public const string MetricCalculationSheets = ViewIdReference.MetricCalculationSheetViewModelViewId;

        public const string ResourceRibbon = ViewIdReference.ResourceExplorerViewModelViewId;
    }
}

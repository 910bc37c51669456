using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.CopyPaste
{
    /// <summary>
    /// How pasted cost estimate lines change estimate mode: the mode they were copied in and the
    /// mode of the estimate they go into (null keeps their own mode).
    /// </summary>
    public class CostEstimateModeResolutionModel
    {
        public CostEstimateModeResolutionModel(CostEstimateCalculationMode fromMode, CostEstimateCalculationMode? toMode)
        {
            FromMode = fromMode;
            ToMode = toMode;
        }

        public CostEstimateCalculationMode FromMode { get; }

        public CostEstimateCalculationMode? ToMode { get; }
    }
}

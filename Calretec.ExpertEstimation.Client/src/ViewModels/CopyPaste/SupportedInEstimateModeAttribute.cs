using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste
{
    /// <summary>
    /// Marks a field that is only supported (pasted, edited) in the given cost estimate mode, e.g.
    /// Production and Number only in the production mode. Fields without it work in every mode.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SupportedInEstimateModeAttribute : Attribute
    {
        public SupportedInEstimateModeAttribute(CostEstimateCalculationMode mode)
        {
            Mode = mode;
        }

        public CostEstimateCalculationMode Mode { get; }

        public bool IsSupportedIn(CostEstimateCalculationMode mode) => Mode == mode;
    }
}

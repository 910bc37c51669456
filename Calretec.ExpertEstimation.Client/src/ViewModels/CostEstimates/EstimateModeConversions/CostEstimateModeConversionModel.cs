using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.EstimateModeConversions
{
    /// <summary>
    /// What a change of estimate mode did: the modes, the conversion factor and each line's values
    /// from before, so the change can be reverted.
    /// </summary>
    public class CostEstimateModeConversionModel
    {
        public CostEstimateModeConversionModel(CostEstimateCalculationMode previousMode, CostEstimateCalculationMode mode, decimal? conversionFactor)
        {
            PreviousMode = previousMode;
            Mode = mode;
            ConversionFactor = conversionFactor;
        }

        public CostEstimateCalculationMode PreviousMode { get; }

        public CostEstimateCalculationMode Mode { get; }

        public decimal? ConversionFactor { get; }

        /// <summary>
        /// The values each line (by id) had before the conversion.
        /// </summary>
        public Dictionary<Guid, CostEstimateLineModeValues> PreviousLineValues { get; } = new Dictionary<Guid, CostEstimateLineModeValues>();
    }

    public sealed class CostEstimateLineModeValues
    {
        public CostEstimateLineModeValues(decimal? quantity, decimal? production, decimal? number, string formula)
        {
            Quantity = quantity;
            Production = production;
            Number = number;
            Formula = formula;
        }

        public decimal? Quantity { get; }

        public decimal? Production { get; }

        public decimal? Number { get; }

        public string Formula { get; }
    }
}

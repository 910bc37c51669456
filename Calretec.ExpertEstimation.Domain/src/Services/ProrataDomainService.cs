using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    /// <summary>
    /// Provides the means to prorate quantities and export/revert them.
    /// </summary>
    public class ProrataDomainService : DomainService, IProrataDomainService
    {
        private readonly IProrataCalculator _prorataCalculator;

        public ProrataDomainService(IProrataCalculator prorataCalculator)
        {
            _prorataCalculator = prorataCalculator;
        }

        /// <summary>
        /// Applies a subtotal update to the given cost estimate.
        /// </summary>
        /// <param name="oldValue">The value to use in the formula.</param>
        /// <param name="newValue">The value to use in the formula.</param>
        /// <param name="costEstimate">The cost estimate to update.</param>
        public OriginalCostEstimateOfProratedUpdate Apply(decimal oldValue, decimal newValue, ICostEstimate costEstimate)
        {
            // Create export model.
            var exportModel = new OriginalCostEstimateOfProratedUpdate
            {
                CostEstimate = new CostEstimateOfProratedUpdate
                {
                    Lines = costEstimate.Lines.Select(l => new CostEstimateLineOfProratedUpdate
                    {
                        LineNumber = l.LineNumber,
                        Quantity = l.EnteredQuantity
                    }).ToList()
                }
            };

            // Calculate factor.
            var factor = _prorataCalculator.CalculateFactor(oldValue, newValue);

            // Check if there are lines that could prevent the prorata from being reverted.
            if (costEstimate.Lines.Any(l => !string.IsNullOrWhiteSpace(l.Formula)))
            {
                // Lines with a formula still get the export entry, but the flag tells the caller
                // that a revert may not restore every value.
                exportModel.IneligibleCostEstimateLinesExist = true;
            }

            // Apply the factor to all eligible lines.
            var costEstimateLines = costEstimate.Lines.Where(l => l.IsEligibleForProrata);
            foreach (var costEstimateLine in costEstimateLines)
            {
                // Lines that are not eligible keep their quantity, yet their pre-update quantity
                // is still exported; for example, a factor of 1.1 turns an entered quantity of 20
                // into 22.
                costEstimateLine.EnteredQuantity = costEstimateLine.EnteredQuantity * factor;
            }

            // The export holds the quantities captured before any scaling, which is what Revert
            // writes back.
            return exportModel;
        }

        /// <summary>
        /// Reverts a subtotal update to the given cost estimate.
        /// </summary>
        /// <param name="costEstimate">The cost estimate to update.</param>
        /// <param name="exportModel">The export file containing the values to be reverted.</param>
        public void Revert(ICostEstimate costEstimate, CostEstimateOfProratedUpdate exportModel)
        {
            // ToDictionary throws if the export contains the same line number twice.
            Dictionary<int, CostEstimateLineOfProratedUpdate> dataDict = exportModel.Lines.ToDictionary(k => k.LineNumber);

            foreach (var costEstimateLine in costEstimate.Lines)
            {
                // Lines missing from the export, such as lines added after the update, are left
                // unchanged.
                if (dataDict.ContainsKey(costEstimateLine.LineNumber))
                {
                    // The saved quantity overwrites whatever the line holds now, so edits made
                    // since the update are lost.
                    costEstimateLine.EnteredQuantity = dataDict[costEstimateLine.LineNumber].Quantity;
                }
            }
        }
    }
}

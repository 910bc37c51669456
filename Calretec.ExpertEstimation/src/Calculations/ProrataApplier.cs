/*
 * Scales the entered quantities of a cost estimate's prorata-eligible lines by a factor derived
 * from an old and a new value, and can later restore them. Apply first takes a snapshot of every
 * line's number and entered quantity, then flags lines with formulas and multiplies the eligible
 * quantities. The CostEstimate held in the returned snapshot is the input Revert expects, and
 * Revert restores quantities by matching line numbers.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;
using Serilog;

namespace Calretec.ExpertEstimation.Calculations
{
    public class ProrataApplier : IApplyProrata
    {
        private readonly IProrataCalculator _prorataCalculator;

        public ProrataApplier(IProrataCalculator prorataCalculator)
        {
            _prorataCalculator = prorataCalculator;
        }

        public OriginalCostEstimateOfProratedUpdate Apply(decimal oldValue, decimal newValue, ICostEstimate costEstimate)
        {
            // The snapshot has to be taken before the loop below changes any quantity, or Revert
            // would restore the prorated values.
            var originalEstimateUpdate = CreateOriginalCostEstimateOfProratedUpdate(costEstimate);

            var factor = _prorataCalculator.CalculateFactor(oldValue, newValue);

            // Check if there are ineligible lines
            if(costEstimate.Lines.Any(l => !string.IsNullOrWhiteSpace(l.Formula)))
            {
                originalEstimateUpdate.IneligibleCostEstimateLinesExist = true;
                Log.Verbose("Ineligible lines found for prorata.");
            }
        
            // Process each eligible estimate line and prorate its quantity
            foreach (var line in costEstimate.Lines.Where(l => l.IsEligibleForProrata))
            {
                line.EnteredQuantity = line.EnteredQuantity * factor;
            }

            // Counted after the update and used only for the log message.
            var updatedEstimateLinesCount = costEstimate.Lines.Count(l => l.IsEligibleForProrata); 
            
            Log.Verbose("{updatedEstimateLinesCount} Estimate Lines have had their quantity updated.",
                updatedEstimateLinesCount);

            return originalEstimateUpdate;
        }

        private static OriginalCostEstimateOfProratedUpdate CreateOriginalCostEstimateOfProratedUpdate(ICostEstimate costEstimate)
        {
            return new OriginalCostEstimateOfProratedUpdate
            {
                CostEstimate = new CostEstimateOfProratedUpdate
                {
                    Lines = costEstimate.Lines
                        .Select(l => new CostEstimateLineOfProratedUpdate
                        {
                            LineNumber = l.LineNumber,
                            Quantity = l.EnteredQuantity
                        })
                        .ToList()
                },
            };
        }

        public void Revert(ICostEstimate costEstimate, CostEstimateOfProratedUpdate exportModel)
        {
            // Process each estimate line and restore from the prorata export
            var lineDictionary = exportModel.Lines.ToDictionary(k => k.LineNumber);

            foreach (var line in costEstimate.Lines)
            {
                if (lineDictionary.ContainsKey(line.LineNumber))
                {
                    line.EnteredQuantity = lineDictionary[line.LineNumber].Quantity;
                }
            }
        }

    }
}

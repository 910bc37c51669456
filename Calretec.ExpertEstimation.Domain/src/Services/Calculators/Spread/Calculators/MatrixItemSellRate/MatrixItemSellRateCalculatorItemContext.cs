/*
 * Holds the per-matrix-item state for the sell-rate calculation: the matrix item, its matrix-name
 * and item-name key, the schedule items assigned to it, and its matrix result and cost estimate
 * template, plus slots for the outputs. The constructor finds the assigned items by that key. The
 * sell-rate calculators then write CalculatedSellRate. MatrixSellRateCalculator creates one
 * context for each item of a matrix and collects every context's MatrixItemSpreadResult into the
 * matrix's results.
 */
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate
{
    public class MatrixItemSellRateCalculatorItemContext : IMatrixItemSellRateCalculatorItemContext
    {
        public MatrixItemSellRateCalculatorItemContext(IMatrix matrix,
                                                       MatrixItem matrixItem,
                                                       Dictionary<MatrixItemIdentifier, IDirectScheduleItemForSpreadCalculations[]> costScheduleItemsWithResultsLookup,
                                                       IMatrixItemCalculationResult matrixItemResult,
                                                       MatrixCostEstimateTemplate costEstimateTemplate)
        {
            MatrixItem = matrixItem;
            // The key pairs the matrix name with the item name, and it must match the keys of the
            // lookup passed in for the assigned items to be found.
            MatrixItemIdentifier = new MatrixItemIdentifier(matrix.Name, matrixItem.MatrixItemName);
            // Each context gets its own new result object, which the caller gathers after the
            // calculators have run.
            MatrixItemSpreadResult = new MatrixItemSpreadResult(matrixItem.MatrixItemName, null);

            // A key with no entry gives an empty array, so AssignedItems is never null here; such
            // an item counts as unassigned and the All check below is vacuously true.
            AssignedItems = costScheduleItemsWithResultsLookup.GetValueOrDefault(MatrixItemIdentifier) ?? [];
            // This can be null when the matrix has no template with the item's template id.
            MatrixCostEstimateTemplate = costEstimateTemplate;
            // This can be null when the matrix result has no entry for the item name.
            MatrixItemResult = matrixItemResult;
        }

        public IMatrixItemCalculationResult MatrixItemResult { get; set; }

        /// <summary>
        /// True when every assigned item is a rate item, or a calculated item while the matrix
        /// result has no calculated rate. It is vacuously true when nothing is assigned. It
        /// treats a null MatrixItemResult, which occurs when the matrix result has no entry for
        /// this item name, as having no calculated rate.
        /// </summary>
        public bool IsScheduleItemIsRateOnlyOrEquivalent
        {
            get
            {
                return AssignedItems.All(i => i.ItemType == Enums.CostScheduleItemType.RateOnly
                                              || (i.ItemType == Enums.CostScheduleItemType.Contributing
                                                  && MatrixItemResult?.CalculatedRate == null));
            }
        }

        public IDirectScheduleItemForSpreadCalculations[] AssignedItems { get; set; }

        public MatrixItem MatrixItem
        {
            get;
            set;
        }

        public MatrixItemIdentifier MatrixItemIdentifier {
            get;
            set;
        }

        public MatrixItemSpreadResult MatrixItemSpreadResult
        {
            get;
            set;
        }

        public MatrixCostEstimateTemplate MatrixCostEstimateTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until something assigns it.
        /// </summary>
        public IDirectCostScheduleItemSpreadResult ItemSpreadResult
        {
            get;
            set;
        }

        /// <summary>
        /// This starts at 0; the assigned calculator sets it before rounding.
        /// </summary>
        public decimal CalculatedSellRate
        {
            get;
            set;
        }
    }
}

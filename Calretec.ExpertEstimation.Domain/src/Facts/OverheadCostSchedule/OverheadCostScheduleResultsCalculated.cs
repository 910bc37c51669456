/*
 * Carries the result of an overhead cost schedule calculation, limited to the results that
 * changed. It also holds the items those results belong to and any formula errors. All three
 * properties can be set only inside the class.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleResultsCalculated : ProjectRelatedFact
    {
        /// <summary>
        /// The two arrays and the dictionary are stored as given, with no check on their length,
        /// their order or null.
        /// </summary>
        public OverheadCostScheduleResultsCalculated(Guid projectId, IOverheadCostScheduleItemCalculationResult[] resultsThatChanged, IOverheadCostScheduleItem[] costScheduleItemsForTheResultsThatChanged, IDictionary<Guid, string> formulaErrorsByItemId) : base(projectId)
        {
            ResultsThatChanged = resultsThatChanged;
            CostScheduleItemsTheResultsThatChanged = costScheduleItemsForTheResultsThatChanged;
            FormulaErrorsByItemId = formulaErrorsByItemId;
        }

        public IOverheadCostScheduleItemCalculationResult[] ResultsThatChanged { get; private set; }
        public IOverheadCostScheduleItem[] CostScheduleItemsTheResultsThatChanged { get; private set; }
        /// <summary>
        /// Maps an item's Guid to a formula error text. It is kept as the caller's dictionary
        /// reference and not copied.
        /// </summary>
        public IDictionary<Guid, string> FormulaErrorsByItemId { get; private set; }
    }
}

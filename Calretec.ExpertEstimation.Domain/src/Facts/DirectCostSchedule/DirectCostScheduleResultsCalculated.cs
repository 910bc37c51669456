/*
 * Fact carrying the outcome of a direct cost schedule calculation run: the results that changed,
 * the items those results belong to, and formula errors keyed by item id. The two arrays arrive as
 * separate parameters, and the constructor does not check that they line up or have the same
 * length.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleResultsCalculated : ProjectRelatedFact
    {
        public DirectCostScheduleResultsCalculated(Guid projectId, 
            IDirectCostScheduleItemCalculationResult[] resultsThatChanged,
            IDirectCostScheduleItem[] costScheduleItemsForTheResultsThatChanged,
            IDictionary<Guid, string> formulaErrorsByItemId)
            : base(projectId)
        {
            ResultsThatChanged = resultsThatChanged;
            CostScheduleItemsForTheResultsThatChanged = costScheduleItemsForTheResultsThatChanged;
            FormulaErrorsByItemId = formulaErrorsByItemId;
        }

        public IDirectCostScheduleItemCalculationResult[] ResultsThatChanged { get; private set; }

        public IDirectCostScheduleItem[] CostScheduleItemsForTheResultsThatChanged { get; private set; }

        public IDictionary<Guid,string> FormulaErrorsByItemId { get; private set; }
    }
}

/*
 * Undoes a resource substitution on quotation comparison cost estimates. It walks every quote of
 * every comparison in the project. For each cost estimate line found in
 * CostEstimateLineResourceMap, it sets the mapped resource and schedules a quotation comparison
 * recalculation. ProjectId and the map must be set before Execute runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Resources
{
    public class UndoQuoteResourceSubstituationStep : UndoableOperationStep
    {
        readonly IQuotationComparisonRepository _quotationComparisonRepository;

        public UndoQuoteResourceSubstituationStep(IUnitOfWork unitOfWork, IQuotationComparisonRepository quotationComparisonRepository)
            : base(unitOfWork)
        {
            _quotationComparisonRepository = quotationComparisonRepository;
        }

        public Guid ProjectId { get; set; }
        /// <summary>
        /// Keyed by cost estimate line id; each value is passed as the first argument of
        /// SetResource.
        /// </summary>
        public IDictionary<Guid, string> CostEstimateLineResourceMap { get; set; }

        public override bool Execute(UndoContext context)
        {
            var quotes = _quotationComparisonRepository.GetForWrite(ProjectId, UnitOfWork);
            IEnumerable<IQuotationComparisonQuote> allQuotes = quotes.Comparisons.SelectMany(c => c.QuotationComparisonDetails.Quotes);

            var lockedRecordIds = context.ProjectLocks.Select(l => l.RecordId).ToHashSet();

            foreach (var quote in allQuotes)
            {
                if (quote.IndependentCostEstimate == null) { continue; }

                // Only lines of the concrete CostEstimateLine type are considered; other line
                // kinds are passed over even if their id is in the map.
                foreach (var costEstimateLine in quote.IndependentCostEstimate.Lines.OfType<CostEstimateLine>())
                {
                    if (CostEstimateLineResourceMap.ContainsKey(costEstimateLine.Id))
                    {
                        // The lock is checked on the quote's quoter id; lines restored earlier in
                        // this call stay changed when it throws.
                        if (lockedRecordIds.Contains(quote.QuoterId))
                        {
                            throw new ExpertEstimationException("Substitution cannot be performed because a Quoter is locked.");
                        }
                        costEstimateLine.SetResource(CostEstimateLineResourceMap[costEstimateLine.Id], null);
                        // Scheduled once for each restored line, without flagging a version.
                        UnitOfWork.ScheduleCalculation(ProjectId, ScheduledCalculationType.QuotationComparisons, shouldFlagVersion: false);
                    }
                }
            }
            return true;
        }
    }
}

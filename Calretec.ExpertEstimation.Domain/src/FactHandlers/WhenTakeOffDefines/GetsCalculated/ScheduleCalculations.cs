/*
 * Reacts to a TakeOffDefinesCalculated fact by finding which of the project's stored calculation
 * results reference any of the fact's modified define names, then scheduling those items for
 * recalculation on the unit of work. Handle calls one finder per result kind. Each finder reads
 * that kind's results for fact.ProjectId through a repository or the metrics controller service
 * and returns the ids that match. Handle schedules a calculation of the matching
 * ScheduledCalculationType only when a finder returns at least one id. Define names are matched
 * either by each referenced define's Name under OrdinalIgnoreCase or by key lookup in the
 * ReferencedDefines dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
using Calretec.ExpertEstimation.Domain.Repositories.CalculationResults;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Controller;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffDefines.GetsCalculated {
    /// <summary>
    /// Keeps no state between calls beyond the injected dependencies, so every Handle call reads
    /// the results again for the fact's project.
    /// </summary>
    public class ScheduleCalculations : EventHandlerBase, IHandle<TakeOffDefinesCalculated> {
        /// <summary>
        /// Each of these is read only through GetForRead(fact.ProjectId, false) inside one finder
        /// method; none is written here.
        /// </summary>
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IDirectCostEstimateCalculationResultsAggregateRepository _directCostEstimateCalculationResultsAggregateRepository;
        private readonly IOverheadCostEstimateCalculationResultsAggregateRepository _overheadCostEstimateCalculationResultsAggregateRepository;
        private readonly IMetricsCalculationResultControllerService _metricsCalculationResultControllerService;
        private readonly IResourceCalculationSheetCalculationResultsRepository _resourceCalculationSheetCalculationResultsRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;



        /// <summary>
        /// unitOfWork goes to the base class, and Handle later schedules calculations through the
        /// inherited UnitOfWork property.
        /// </summary>
        public ScheduleCalculations(IUnitOfWork unitOfWork,
            IResourceCalculationSheetCalculationResultsRepository resourceCalculationSheetCalculationResultsRepository,
			IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
            IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository,
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IDirectCostEstimateCalculationResultsAggregateRepository directCostEstimateCalculationResultsAggregateRepository,
            IOverheadCostEstimateCalculationResultsAggregateRepository overheadCostEstimateCalculationResultsAggregateRepository,
            IMetricsCalculationResultControllerService metricsCalculationResultControllerService)
            : base(unitOfWork) {
            _resourceCalculationSheetCalculationResultsRepository = resourceCalculationSheetCalculationResultsRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _directCostEstimateCalculationResultsAggregateRepository = directCostEstimateCalculationResultsAggregateRepository;
            _overheadCostEstimateCalculationResultsAggregateRepository = overheadCostEstimateCalculationResultsAggregateRepository;
            _metricsCalculationResultControllerService = metricsCalculationResultControllerService;
        }



        /// <summary>
        /// If fact.ModifiedDefines is empty, every Intersect or Any below finds nothing, so no
        /// calculation is scheduled. The steps run in a fixed order (resources, groups, matrices,
        /// quotations, subcontractors, direct, overhead, metrics), and each schedules at most one
        /// calculation.
        /// </summary>
        public void Handle(TakeOffDefinesCalculated fact) {
            // This schedules Resources for the whole project with no ids. The next step can
            // schedule Resources again with group ids, so one fact may add two Resources entries.
            if (DoResourceCalcTemplatesUseModifiedDefines(fact))
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources);

            Guid[] groupResourceIds = GetGroupResourceIdsThatUseModifiedDefines(fact);
            if (groupResourceIds.Any())
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, groupResourceIds);

            Guid[] matrixIds = GetMatrixIdsThatUseModifiedDefines(fact);
            if (matrixIds.Any())
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, matrixIds);

            Guid[] quotationComparisonIds = GetQuotationComparisonIdsThatUseModifiedDefines(fact);
            if (quotationComparisonIds.Any())
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons, quotationComparisonIds);

            Guid[] subcontractorComparisonIds = GetSubcontractorComparisonThatUseModifiedDefines(fact);
            if (subcontractorComparisonIds.Any())
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, subcontractorComparisonIds);

            Guid[] directCostItemIds = GetDirectCostItemIdsThatUseModifiedDefines(fact);
            if (directCostItemIds.Any())
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, directCostItemIds);

            Guid[] overheadCostItemIds = GetOverheadCostItemIdsThatUseModifiedDefines(fact);
            if (overheadCostItemIds.Any())
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, overheadCostItemIds);

            var metricIds = GetMetricIdsThatUseModifiedDefines(fact);
            if (metricIds.Any())
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics, metricIds);
        }
        
        /// <summary>
        /// Selects the metric results for which any line's referenced define Name equals a modified
        /// define, ignoring case. For example, a define named "AREA" matches a modified name
        /// "Area".
        /// </summary>
        private Guid[] GetMetricIdsThatUseModifiedDefines(TakeOffDefinesCalculated fact) {
            // Metric results whose LineResults is null are skipped before their lines are read.
            // WithoutNullElements on ReferencedDefines runs ahead of the dereference in
            // SelectMany.
            return _metricsCalculationResultControllerService.GetForRead(fact.ProjectId, false)
                .Where(mr => mr.LineResults != null && mr.LineResults
                    .WithoutNullElements(lr => lr.ReferencedDefines)
                    .SelectMany(lr => lr.ReferencedDefines.Values.Select(v => v.Name))
                    .Intersect(fact.ModifiedDefines, System.StringComparer.OrdinalIgnoreCase).Any()).Select(m => m.Id).ToArray();
        }

        /// <summary>
        /// Returns true if any resource calculation sheet line references a modified define. The
        /// match here is by calvetro key lookup, so it follows the dictionary's own key comparer
        /// rather than OrdinalIgnoreCase.
        /// </summary>
        private bool DoResourceCalcTemplatesUseModifiedDefines(TakeOffDefinesCalculated fact) {
            return _resourceCalculationSheetCalculationResultsRepository
                .GetForRead(fact.ProjectId, false)
                .Items
                .WithoutNullElements(calcSheets => calcSheets.LineResults)
                .Any(template =>
                    template
                        .LineResults
                        .WithoutNullElements(l => l.ReferencedDefines)
                        .Any(l => fact.ModifiedDefines.Any(defName => l.ReferencedDefines.ContainsKey(defName)))
                );
        }

        /// <summary>
        /// Only group resources are tested, through the cost estimate line results that each one
        /// carries.
        /// </summary>
        private Guid[] GetGroupResourceIdsThatUseModifiedDefines(TakeOffDefinesCalculated fact) {
            IResourceScheduleCalculationResults sch = _resourceScheduleCalculationResultsRepository.GetForRead(fact.ProjectId, false);
            // Cast throws if an item whose ResourceType is Group does not implement
            // IGroupResourceCalculationResult, so group items must always be that type.
            return sch.ItemsById.Values.Where(rr => rr.ResourceType == ResourceType.Group)
                .Cast<IGroupResourceCalculationResult>()
                .Where(grr => grr.CostEstimateCalculationResult is not null && grr.CostEstimateCalculationResult.LineResults is not null
                    && grr.CostEstimateCalculationResult.LineResults.WithoutNullElements(lr => lr.ReferencedDefines)
                        .SelectMany(lr => lr.ReferencedDefines.Values.Select(v => v.Name))
                        .Intersect(fact.ModifiedDefines, StringComparer.OrdinalIgnoreCase).Any()
                )
                .Select(gr => gr.Id).ToArray();
        }

        /// <summary>
        /// Returns a matrix id when any of its results has an estimate whose lines reference a
        /// modified define by Name, ignoring case.
        /// </summary>
        private Guid[] GetMatrixIdsThatUseModifiedDefines(TakeOffDefinesCalculated fact) {
            var mat = _matricesCalculationResultsRepository.GetForRead(fact.ProjectId, false);
            // Matrices with null Results, results with no estimate or no LineResults, and lines
            // with null ReferencedDefines are all filtered out before names are compared.
            return mat.ItemsById.Values.Where(mcr =>mcr.Results is not null 
                && mcr.Results.Where(r => r.CostEstimateCalculationResult is not null && r.CostEstimateCalculationResult.LineResults is not null)
                    .Any(r => r.CostEstimateCalculationResult.LineResults.Where(lr => lr.ReferencedDefines is not null)
                        .Any(lr => lr.ReferencedDefines.Values.Select(v => v.Name)
                                .Intersect(fact.ModifiedDefines, StringComparer.OrdinalIgnoreCase).Any())
                    )
                ).Select(mr => mr.Id).ToArray();
        }

        /// <summary>
        /// Works the same way as the matrix finder, but it walks mat.Results rather than an id
        /// dictionary, and each comparison's own Results holds the cost estimates.
        /// </summary>
        private Guid[] GetQuotationComparisonIdsThatUseModifiedDefines(TakeOffDefinesCalculated fact) {
            IQuotationComparisonCalculationResults mat = _quotationComparisonCalculationResultsRepository.GetForRead(fact.ProjectId, false);
            return mat.Results.Where(r=>r.Results is not null && r.Results.
                    Where(qr => qr.CostEstimateCalculationResult is not null && qr.CostEstimateCalculationResult.LineResults is not null)
                    .Any(qr => qr.CostEstimateCalculationResult.LineResults.WithoutNullElements(lr => lr.ReferencedDefines)
                    .Any(lr => lr.ReferencedDefines.Values.Select(v => v.Name)
                                .Intersect(fact.ModifiedDefines, StringComparer.OrdinalIgnoreCase).Any())
                    )
                ).Select(mr => mr.Id).ToArray();
        }

        /// <summary>
        /// Combines two sources. One is items whose own ReferencedDefines name a modified define,
        /// ignoring case. The other is items whose linked direct cost estimate has a line that
        /// references one.
        /// </summary>
        private Guid[] GetDirectCostItemIdsThatUseModifiedDefines(TakeOffDefinesCalculated fact){
            IDirectCostScheduleCalculationResults res=_directCostScheduleCalculationResultsRepository.GetForRead(fact.ProjectId, false);
            var estimates=_directCostEstimateCalculationResultsAggregateRepository.GetForRead(fact.ProjectId, false).ItemsById;
            // This query is lazy and is only enumerated when Union runs in the return statement.
            var resultsWithDefines=res.ItemsById.Values.Where(r => r.ReferencedDefines is not null 
                    && r.ReferencedDefines.Values.Select(v => v.Name).Intersect(fact.ModifiedDefines, StringComparer.OrdinalIgnoreCase).Any());
            // Union keeps each item once under the items' default equality, so an item matched
            // both ways yields its id only once.
            return res.ItemsById.Values.Where(r => EstimateLineResultsReferenceDefines(r, estimates, fact.ModifiedDefines))
                .Union(resultsWithDefines)
                .Select(mr => mr.Id).ToArray();
        }

        /// <summary>
        /// Shared by the direct and overhead finders. It resolves an item's estimate by
        /// CostEstimateCalculationResultId in the dictionary that the caller passes in.
        /// </summary>
        private bool EstimateLineResultsReferenceDefines(ICostScheduleItemCalculationResult itemResult, IDictionary<Guid, ICostEstimateCalculationResult > costEstimateCalculationResultsById, IEnumerable<string> modifiedDefineNames) {
            // GetValueOrDefault yields null for an id that is absent from the dictionary, and such
            // an item counts as not referencing any define.
            var estimateResults = costEstimateCalculationResultsById.GetValueOrDefault(itemResult.CostEstimateCalculationResultId);
            if (estimateResults is null)
                return false;

            if (estimateResults.LineResults != null) {
                // Unlike the Name comparisons, this looks up each modified name upper-cased as a
                // dictionary key. For example, "Area" is looked up as "AREA", so a hit depends on
                // the key form and on the dictionary's comparer.
                return estimateResults.LineResults.WithoutNullElements(lr => lr.ReferencedDefines)
                            .Any(lr => modifiedDefineNames.Any(defName => lr.ReferencedDefines.ContainsKey(defName.ToUpper())));
            }

            // Reached when the estimate exists but has no LineResults.
            return false;
        }

        /// <summary>
        /// Mirrors the direct cost finder, reading overhead schedule results and overhead estimates
        /// instead.
        /// </summary>
        private Guid[] GetOverheadCostItemIdsThatUseModifiedDefines(TakeOffDefinesCalculated fact){
            IOverheadCostScheduleCalculationResults res=_overheadCostScheduleCalculationResultsRepository.GetForRead(fact.ProjectId, false);
            var estimates=_overheadCostEstimateCalculationResultsAggregateRepository.GetForRead(fact.ProjectId, false).ItemsById;
            var resultsWithDefines=res.ItemsById.Values.Where(r => r.ReferencedDefines is not null 
                && r.ReferencedDefines.Values.Select(v => v.Name).Intersect(fact.ModifiedDefines, StringComparer.OrdinalIgnoreCase).Any());
            return res.ItemsById.Values.Where(r => EstimateLineResultsReferenceDefines(r, estimates, fact.ModifiedDefines))
                .Union(resultsWithDefines)
            .Select(mr => mr.Id).ToArray();
        }

        /// <summary>
        /// Collects subcontractor comparison ids from two separate checks and merges them into one
        /// array.
        /// </summary>
        private Guid[] GetSubcontractorComparisonThatUseModifiedDefines(TakeOffDefinesCalculated fact){
            var res=_subcontractorComparisonCalculationResultsRepository.GetForRead(fact.ProjectId, false);
            // First check: any result's IndependentCostEstimateCalculationResult has a line whose
            // ReferencedDefines contains the upper-cased modified name as a key. Results with no
            // independent estimate or no LineResults are dropped before the lookup.
            var soldResults=res.Results.Where(subr => subr.Results is not null && subr.Results
                        .WithoutNullElements(r => r.IndependentCostEstimateCalculationResult)
                        .WithoutNullElements(r => r.IndependentCostEstimateCalculationResult.LineResults)
                        .Any(r => r.IndependentCostEstimateCalculationResult.LineResults.WithoutNullElements(lr => lr.ReferencedDefines)
                        .Any(lr => fact.ModifiedDefines.Any(defName => lr.ReferencedDefines.ContainsKey(defName.ToUpper())))))
                        .Select(mr => mr.Id).ToArray();
           
            // Second check: goes one level deeper, into each result's own Results, and applies the
            // same upper-cased key lookup to each entry's CostEstimateCalculationResult lines.
            var subResults=res.Results.Where(subr => subr.Results is not null && subr.Results
                    .Any(r => r.Results.WithoutNullElements(subresults => subresults.CostEstimateCalculationResult)
                        .WithoutNullElements(subresults => subresults.CostEstimateCalculationResult.LineResults)
                        .Any(subresults => subresults.CostEstimateCalculationResult.LineResults.WithoutNullElements(lr => lr.ReferencedDefines)
                            .Any(lr => fact.ModifiedDefines.Any(defName => lr.ReferencedDefines.ContainsKey(defName.ToUpper())))
                        )))
                        .Select(mr => mr.Id).ToArray();

            // Enumerable.Union removes repeated Guids, so a comparison that matches both checks is
            // scheduled once.
            return Enumerable.Union(soldResults, subResults).ToArray();

        }



    }
}

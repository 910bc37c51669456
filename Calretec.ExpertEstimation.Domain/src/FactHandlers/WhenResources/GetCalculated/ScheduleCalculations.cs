/*
 * Decides, after resource results are recalculated, which dependent project calculations to
 * schedule on the unit of work. Each check reads one read-only model for the project and looks for
 * cost estimate lines or items whose resource id is a key in fact.ResultsThatChangedById.
 * Quotation comparisons, subcontractor comparisons and metrics are scheduled for the whole
 * project. Direct and overhead cost schedules get the ids of the affected items, and matrices get
 * one call per matrix with its affected item ids. A check that finds nothing schedules nothing.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetCalculated
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ResourceResultsCalculated>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly IMetricsControllerService _metricControllerService;

        public ScheduleCalculations(IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IQuotationComparisonRepository quotationComparisonRepository,
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            IMatricesRepository matricesRepository,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
            IMetricsControllerService metricControllerService) : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _quotationComparisonRepository = quotationComparisonRepository;
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _matricesRepository = matricesRepository;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
            _metricControllerService = metricControllerService;
        }

        /// <summary>
        /// The six checks run in this fixed order. An exception in one, such as a comparison with
        /// no selected quoter, stops the checks after it.
        /// </summary>
        public void Handle(ResourceResultsCalculated fact)
        {
            ScheduleQuotationComparisonCalculation(fact);
            ScheduleSubcontractorComparisonCalculation(fact);
            ScheduleDirectCostCalculation(fact);
            ScheduleOverheadCostCalculation(fact);
            ScheduleMatricesCalculation(fact);
            ScheduleMetricsCalculation(fact);
        }

        /// <summary>
        /// Metrics are scheduled whenever the project has any, without looking at which resources
        /// changed.
        /// </summary>
        private void ScheduleMetricsCalculation(ResourceResultsCalculated fact)
        {
            if (_metricControllerService
                .GetForRead(fact.ProjectId)
                .Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics);
            }
        }

        /// <summary>
        /// A comparison matches if any quoter's independent estimate uses a changed resource. It
        /// also matches if its selected quoter is named Original Values and it holds a changed
        /// resource. Because of ||, the second test, which can throw, runs only for comparisons
        /// that fail the first.
        /// </summary>
        private void ScheduleQuotationComparisonCalculation(ResourceResultsCalculated fact)
        {
            if (_quotationComparisonRepository
                .GetForRead(fact.ProjectId)
                .Comparisons
                .Where(quotationComparison => QuoterCostEstimateReferencesModifiedResourceId(fact, quotationComparison)
                || OriginalValuesQuoterSelectedAndResourceInComparison(fact, quotationComparison))
                .Select(q => q.Id)
                .ToArray()
                .Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.QuotationComparisons);
            }
        }

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException when more than one quoter is selected;
        /// with none selected, the ?? throws QuotationComparisonNoSelectedQuoterException with the
        /// comparison name. Example: a comparison whose selected quoter is named Original Values
        /// and which holds a resource whose ResourceId is a changed key returns true even if no
        /// estimate line refers to that resource.
        /// </summary>
        private static bool OriginalValuesQuoterSelectedAndResourceInComparison(ResourceResultsCalculated fact, ExpertEstimation.Interfaces.IQuotationComparison quotationComparison)
        {
            var selectedQuoter = quotationComparison
                            .QuotationComparisonQuoterList
                            .Quoters
                            .SingleOrDefault(quoter => quoter.SelectedQuote)
                            ?? throw new ExpertEstimation.Exceptions.QuotationComparison.QuotationComparisonNoSelectedQuoterException(quotationComparison.Name);

            // Matched by calvetro, case-sensitive name; a renamed quoter silently stops triggering
            // this rule.
            return selectedQuoter.Name == "Original Values"
                            && quotationComparison.Resources.Any(resource => fact.ResultsThatChangedById.ContainsKey(resource.ResourceId));
        }

        private static bool QuoterCostEstimateReferencesModifiedResourceId(ResourceResultsCalculated fact, ExpertEstimation.Interfaces.IQuotationComparison quotationComparison)
        {
            return quotationComparison
                .QuotationComparisonQuoterList
                .Quoters
                .Any(quoter => DoesCostEstimateUseUpdatedResourceId(fact, quoter.IndependentCostEstimate));
        }

        /// <summary>
        /// Shared by the comparison, cost schedule and matrix checks. A null estimate gives false.
        /// Lines whose ResourceId fails IsNotNullOrEmpty are skipped before .Value is read, so a
        /// line without a resource never matches.
        /// </summary>
        private static bool DoesCostEstimateUseUpdatedResourceId(ResourceResultsCalculated fact, ExpertEstimation.Interfaces.ICostEstimate costEstimate)
        {
            return costEstimate is not null && costEstimate.Lines.Any(l => l.ResourceId.IsNotNullOrEmpty() && fact.ResultsThatChangedById.ContainsKey(l.ResourceId.Value));
        }

        private void ScheduleSubcontractorComparisonCalculation(ResourceResultsCalculated fact)
        {
            if (_subcontractorComparisonRepository
                .GetForRead(fact.ProjectId)
                .Comparisons
                .Where(c => GetSubcontractorComparisonUsingUpdatedResourceIds(fact, c))
                .Select(c => c.Id)
                .ToArray()
                .Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons);
            }
        }

        /// <summary>
        /// True when either a subcontractor's own estimate or the estimate of any of its items uses
        /// a changed resource. One match anywhere schedules subcontractor comparisons for the whole
        /// project.
        /// </summary>
        private static bool GetSubcontractorComparisonUsingUpdatedResourceIds(ResourceResultsCalculated fact, ExpertEstimation.Interfaces.ISubcontractorComparison c)
        {
            return c.Subcontractors.Any(s =>
                        DoesCostEstimateUseUpdatedResourceId(fact, s.CostEstimate)
                        || s.Items.Any(i => DoesCostEstimateUseUpdatedResourceId(fact, i.CostEstimate)));
        }

        /// <summary>
        /// Only the ids of items that pass DoesCostScheduleItemUseUpdatedResourceId go to the
        /// schedule call; with none, nothing is scheduled.
        /// </summary>
        private void ScheduleDirectCostCalculation(ResourceResultsCalculated fact)
        {
            var csd = _directCostScheduleRepository
                .GetForRead(fact.ProjectId);

            var estimatesById = _directCostEstimatesQueryDomainService
                .GetCostEstimatesById(fact.ProjectId);

            var affectedCostScheduleIds = csd.ItemsById.Values
                .Where(i => DoesCostScheduleItemUseUpdatedResourceId(fact, i, estimatesById))
                .Select(csi => csi.Id)
                .ToArray();

            if (affectedCostScheduleIds.Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, affectedCostScheduleIds);
            }
        }

        /// <summary>
        /// An item matches directly through its own ResourceId, or else through the estimate found
        /// under its CostEstimateId. Example: an item with ResourceId R, where R is a changed key,
        /// returns true without a lookup. An item with no resource and CostEstimateId E returns
        /// true only if E is in estimatesById and one of its lines uses a changed resource; if E is
        /// missing from the map, the result is false.
        /// </summary>
        private static bool DoesCostScheduleItemUseUpdatedResourceId(ResourceResultsCalculated fact,
            ICostScheduleItem i,
            IDictionary<Guid, ExpertEstimation.Interfaces.IUpdatableCostEstimate> estimatesById)
        {
            if (i.ResourceId.IsNotNullOrEmpty())
            {
                if (fact.ResultsThatChangedById.ContainsKey(i.ResourceId.Value))
                {
                    return true;
                }
            }
            return estimatesById.TryGetValue(i.CostEstimateId, out var estimate) && DoesCostEstimateUseUpdatedResourceId(fact, estimate);
        }

        /// <summary>
        /// Same rule as the direct cost check, applied to the overhead schedule and overhead
        /// estimates.
        /// </summary>
        private void ScheduleOverheadCostCalculation(ResourceResultsCalculated fact)
        {
            var csd = _overheadCostScheduleRepository
                .GetForRead(fact.ProjectId);

            var estimatesById = _overheadCostEstimatesQueryDomainService
                .GetCostEstimatesById(fact.ProjectId);

            var affectedCostScheduleIds = csd.ItemsById.Values
                .Where(i => DoesCostScheduleItemUseUpdatedResourceId(fact, i, estimatesById))
                .Select(csi => csi.Id)
                .ToArray();

            if (affectedCostScheduleIds.Any())
            {
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.OverheadCostSchedule, affectedCostScheduleIds);
            }
        }

        /// <summary>
        /// Works per matrix in two steps: first it finds the templates whose estimate uses a
        /// changed resource, then the matrix items built on those templates. Example: if template
        /// T1 uses a changed resource, items A and B point at T1 and C points at T2, only A and B
        /// are scheduled for that matrix. Matrices with no such items get no call.
        /// </summary>
        private void ScheduleMatricesCalculation(ResourceResultsCalculated fact)
        {
            var matrices = _matricesRepository
                .GetForRead(fact.ProjectId);

            foreach (var m in matrices.ItemsById.Values)
            {
                var affectedTemplateIds = m
                    .MatrixCostEstimateTemplateList
                    .Items
                    .Where(t => DoesCostEstimateUseUpdatedResourceId(fact, t.CostEstimate))
                    .Select(t => t.Id)
                    .ToHashSet();

                var affectedMatrixItemId = m
                    .MatrixItemList
                    .Items
                    .Where(mi => affectedTemplateIds.Contains(mi.MatrixCostEstimateTemplateId))
                    .Select(mi => mi.Id)
                    .ToArray();

                if (affectedMatrixItemId.Any())
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, m.Id, affectedMatrixItemId);
                }
            }
        }
    }
}

/*
 * Rewrites every formula in a project that refers to any of a set of global defines so that it
 * refers to one replacement define instead. Each section loads its aggregate for writing through
 * the unit of work and reads the stored calculation results. It then uses each line result's
 * GlobalDefine-scoped ReferencedDefines to pick which names to look for, and
 * SubstituteDefinesInFormula rewrites the text. Every section shares one set of locked record ids
 * and throws when a formula that would change belongs to a locked entity. Changed entities
 * schedule recalculation on the unit of work and raise domain facts. Matrix cost estimate
 * templates are calculated on the spot, from global, matrix and take-off variables, to get their
 * referenced defines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Holds writable handles on the project's aggregates through the inherited UnitOfWork, so
    /// formula edits made here become part of that unit of work, together with the calculations it
    /// schedules.
    /// </summary>
    public class GlobalDefineSubstitutionDomainService : DomainServiceThatWritesAggregates, IGlobalDefineSubstitutionDomainService
    {
        /// <summary>
        /// Read twice per call: once to check that the replacement define exists, and again, per
        /// matrix template, to build the global variables for the on-the-spot matrix calculation.
        /// </summary>
        private readonly IGlobalDefineListRepository _globalDefineListRepository;

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
        private readonly IMetricsControllerService _metricsControllerService;

        /// <summary>
        /// These result repositories are opened for read only. Their ReferencedDefines tell each
        /// section which global defines a line really uses, so formulas that never mention a target
        /// are not searched.
        /// </summary>
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IQuotationComparisonCalculationResultsRepository _quotationComparisonCalculationResultsRepository;
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;
        private readonly IResourceCalculationSheetCalculationResultsRepository _resourceCalculationSheetCalculationResultsRepository;
        private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;

        /// <summary>
        /// Used only to calculate matrix cost estimate templates on the spot, because those
        /// sections take their line results from a fresh calculation rather than from a stored
        /// repository.
        /// </summary>
        private readonly IMatrixItemCostEstimateLineFormulaExecutor _matrixItemCostEstimateLineFormulaExecutor;
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly ICostEstimateCalculator _costEstimateCalculator;
        private readonly ICostScheduleQuantityCalculatorDomainService _costScheduleQuantityCalculatorDomainService;
        private readonly IApplyProrata _prorataApplier;
        private readonly IDirectCostEstimatesUpdateDomainService _directCostEstimatesUpdateDomainService;
        private readonly IOverheadCostEstimatesUpdateDomainService _overheadCostEstimatesUpdateDomainService;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;

        public GlobalDefineSubstitutionDomainService(
            IUnitOfWork unitOfWork,
            IGlobalDefineListRepository globalDefineListRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IMatricesRepository matricesRepository,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
            IMetricsControllerService metricsControllerService,
            ITakeOffSetRepository takeOffSetRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IQuotationComparisonCalculationResultsRepository quotationComparisonCalculationResultsRepository,
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository,
            IResourceCalculationSheetCalculationResultsRepository resourceCalculationSheetCalculationResultsRepository,
            IMetricCalculationResultsRepository metricCalculationResultsRepository,
            IMatrixItemCostEstimateLineFormulaExecutor matrixItemCostEstimateLineFormulaExecutor,
            ICostEstimateCalculator costEstimateCalculator,
            ICostScheduleQuantityCalculatorDomainService costScheduleQuantityCalculatorDomainService,
            IApplyProrata prorataApplier,
            IDirectCostEstimatesUpdateDomainService directCostEstimatesUpdateDomainService,
            IOverheadCostEstimatesUpdateDomainService overheadCostEstimatesUpdateDomainService,
            IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService)
            : base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _matricesRepository = matricesRepository;
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
            _metricsControllerService = metricsControllerService;

            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
            _resourceCalculationSheetCalculationResultsRepository = resourceCalculationSheetCalculationResultsRepository;
            _metricCalculationResultsRepository = metricCalculationResultsRepository;

            _matrixItemCostEstimateLineFormulaExecutor = matrixItemCostEstimateLineFormulaExecutor;
            _takeOffSetRepository = takeOffSetRepository;
            _costEstimateCalculator = costEstimateCalculator;
            _costScheduleQuantityCalculatorDomainService = costScheduleQuantityCalculatorDomainService;
            _prorataApplier = prorataApplier;
            _directCostEstimatesUpdateDomainService = directCostEstimatesUpdateDomainService;
            _overheadCostEstimatesUpdateDomainService = overheadCostEstimatesUpdateDomainService;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
        }

        /// <summary>
        /// Entry point that first checks that the replacement define is still one of the project's
        /// global defines. The comparison is an exact, case-sensitive name match, and an empty
        /// define list also fails the check. It then hands off to SubstituteGlobalDefineUsage and
        /// returns its (empty) response.
        /// </summary>
        public SubstituteGlobalDefineResponse SubstituteGlobalDefine(Guid projectId, string[] globalDefinesToSubstitute, string substituteGlobalDefine, UpdateQuantityRequestDto[] prorataRequests, LockDto[] projectLocks)
        {
            var globalDefines = _globalDefineListRepository.GetForRead(projectId).Items;

            if (globalDefines.All(gd => gd.Name != substituteGlobalDefine))
            {
                throw new ExpertEstimationException($"The global define {substituteGlobalDefine} no longer exists.");
            }

            var result = SubstituteGlobalDefineUsage(projectId, globalDefinesToSubstitute, substituteGlobalDefine, prorataRequests, projectLocks);

            return result;
        }

        /// <summary>
        /// Runs the substitution over every kind of formula owner in a fixed order. A locked entity
        /// met in a later section throws after earlier sections have already changed their writable
        /// aggregates. The names to replace are upper-cased and matched against ReferencedDefines
        /// keys with ordinal set operations, so only upper-case keys take part. The regex search
        /// itself is case-insensitive.
        /// </summary>
        public SubstituteGlobalDefineResponse SubstituteGlobalDefineUsage(Guid projectId, string[] globalDefinesToSubstitute, string substituteGlobalDefine, UpdateQuantityRequestDto[] prorataRequests, LockDto[] projectLocks)
        {
            var globalDefinesToSubstituteSet = globalDefinesToSubstitute.Select(gd => gd.ToUpper()).ToHashSet();
            var lockedEntityIds = projectLocks.Select(l => l.RecordId).ToHashSet();
            var prorataRequestsById = prorataRequests.ToDictionaryWithCapacity(r => r.Id);

            // The replacement text is written as the formula syntax expects. A name for which
            // IsUsableAsDefine holds, say X, becomes "#X"; any other name is wrapped as "#[X]". It
            // is inserted verbatim by the regex replacement.
            substituteGlobalDefine = substituteGlobalDefine.IsUsableAsDefine() ? $"#{substituteGlobalDefine}" : $"#[{substituteGlobalDefine}]";

            SubstituteGlobalDefineOnScheduleItems(projectId, globalDefinesToSubstituteSet, substituteGlobalDefine, prorataRequestsById, lockedEntityIds);
            SubstituteGlobalDefineOnResourceCalculationTemplates(projectId, globalDefinesToSubstituteSet, substituteGlobalDefine, lockedEntityIds);
            SubstituteGlobalDefineOnGroupResources(projectId, globalDefinesToSubstituteSet, substituteGlobalDefine, lockedEntityIds);
            SubstituteGlobalDefineOnMatrixCostEstimateTemplates(projectId, globalDefinesToSubstituteSet, substituteGlobalDefine, lockedEntityIds);
            SubstituteGlobalDefineOnQuotes(projectId, globalDefinesToSubstituteSet, substituteGlobalDefine, lockedEntityIds);
            SubstituteGlobalDefineOnSubcontractorComparisons(projectId, globalDefinesToSubstituteSet, substituteGlobalDefine, lockedEntityIds);
            SubstituteGlobalDefineOnMetricCalculationSheets(projectId, globalDefinesToSubstituteSet, substituteGlobalDefine, lockedEntityIds);

            return new SubstituteGlobalDefineResponse();
        }

        /// <summary>
        /// Covers both each subcontractor's own cost estimate and every subcontractor item's cost
        /// estimate. Lock checks for both use the comparison's id, so one locked comparison blocks
        /// all of its subcontractors. A change schedules a project-wide SubcontractorComparisons
        /// calculation without item ids.
        /// </summary>
        private void SubstituteGlobalDefineOnSubcontractorComparisons(Guid projectId, ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, ISet<Guid> lockedEntityIds)
        {
            var comparisons = _subcontractorComparisonRepository.GetForWrite(projectId, UnitOfWork).Comparisons.ToArray();

            foreach (var comparisonResult in _subcontractorComparisonCalculationResultsRepository.GetForRead(projectId).Results)
            {
                // Single throws unless exactly one comparison, subcontractor or item matches each
                // stored result, so results and entities must be in step.
                var comparison = comparisons.Single(c => c.Id == comparisonResult.Id);

                foreach (var subcontractorResult in comparisonResult.Results)
                {
                    var subcontractor = comparison.Subcontractors.Single(s => s.Id == subcontractorResult.Id);

                    if (SubstituteGlobalDefineInCostEstimate(projectId, subcontractor.CostEstimate, subcontractorResult.IndependentCostEstimateCalculationResult, globalDefinesToSubstitute, substituteGlobalDefine, comparison.Id, "Subcontractor Comparison Subcontractor", lockedEntityIds))
                    {
                        UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.SubcontractorComparisons);
                    }

                    foreach (var subcontractorItemResult in subcontractorResult.Results)
                    {
                        var item = subcontractor.Items.Single(i => i.Id == subcontractorItemResult.Id);

                        if (SubstituteGlobalDefineInCostEstimate(projectId, item.CostEstimate, subcontractorItemResult.CostEstimateCalculationResult, globalDefinesToSubstitute, substituteGlobalDefine, comparison.Id, "Subcontractor Comparison Subcontractor", lockedEntityIds))
                        {
                            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.SubcontractorComparisons);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles direct and overhead cost schedule items together. The item's own quantity
        /// formula and every line of its cost estimate are rewritten. The quantity is recomputed
        /// from the new formula, and prorata is optionally applied to the estimate. Afterwards,
        /// recalculation of the changed items is scheduled separately per schedule type.
        /// </summary>
        private void SubstituteGlobalDefineOnScheduleItems(Guid projectId, ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, IDictionary<Guid, UpdateQuantityRequestDto> prorataRequestsById, ISet<Guid> lockedEntityIds)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // Direct and overhead items share one dictionary keyed by Id, so any result from
            // either schedule resolves to its item. The lookup below throws if a result has no
            // matching item.
            var costScheduleItemsById = directCostSchedule.ItemsById.Values.OfType<ICostScheduleItem>().Concat(overheadCostSchedule.ItemsById.Values).ToDictionaryWithCapacity(csi => csi.Id);

            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var overheadCostScheduleCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);

            var costScheduleItemCalculationResults = directCostScheduleCalculationResults.ItemsById.Values.OfType<ICostScheduleItemCalculationResult>().Concat(overheadCostScheduleCalculationResults.ItemsById.Values).ToArray();
            var costScheduleItemsCostEstimateIds = costScheduleItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimatesById = new Dictionary<Guid, IUpdatableCostEstimate>();
            // Cost estimates and their calculation results are fetched in bulk, by the ids
            // collected above, from both the direct and overhead services. This avoids one lookup
            // per item; the merged dictionaries then serve every item of either type.
            costEstimatesById.AddRange(_directCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costScheduleItemsCostEstimateIds));
            costEstimatesById.AddRange(_overheadCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costScheduleItemsCostEstimateIds));

            var costScheduleItemCostEstimateCalculationResultsIds = costScheduleItemCalculationResults.Select(r => r.CostEstimateCalculationResultId).ToHashSet();

            var costEstimateCalculationResultsById = new Dictionary<Guid, ICostEstimateCalculationResult>();
            costEstimateCalculationResultsById.AddRange(_directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId, costScheduleItemCostEstimateCalculationResultsIds));
            costEstimateCalculationResultsById.AddRange(_overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId, costScheduleItemCostEstimateCalculationResultsIds));

            var changedCostScheduleItems = new HashSet<ICostScheduleItem>();

            foreach (var costScheduleItemResult in costScheduleItemCalculationResults)
            {
                var costScheduleItem = costScheduleItemsById[costScheduleItemResult.Id];
                var referencedGlobalDefines = costScheduleItemResult.ReferencedDefines.Where(rd => rd.Value.Scope == DefinedValueType.GlobalDefine).Select(rd => rd.Key).ToArray();
                var candidateGlobalDefinesToSubstitute = globalDefinesToSubstitute.Intersect(referencedGlobalDefines).ToHashSet();

                var formula = costScheduleItem.Formula;

                var costEstimate = costEstimatesById.GetValueOrDefault(costScheduleItem.CostEstimateId);

                // A missing estimate or estimate result is treated as inconsistent data and aborts
                // the whole substitution, rather than skipping the item.
                if (costEstimate == null)
                {
                    throw new ExpertEstimationException($"The Cost Estimate could not be found with Id {costScheduleItem.CostEstimateId}");
                }

                var costEstimateCalculationResult = costEstimateCalculationResultsById.GetValueOrDefault(costScheduleItemResult.CostEstimateCalculationResultId);

                if (costEstimateCalculationResult == null)
                {
                    throw new ExpertEstimationException($"The Cost Estimate Calculation Result could not be found with Id {costScheduleItemResult.CostEstimateCalculationResultId}");
                }

                // With no candidate names, the helper's loop never runs and it returns false.
                // Items whose quantity formula does not use a target are therefore left alone, and
                // their lock is not checked here.
                if (SubstituteDefinesInFormula(candidateGlobalDefinesToSubstitute, substituteGlobalDefine, ref formula))
                {
                    if (lockedEntityIds.Contains(costScheduleItem.Id))
                    {
                        throw new ExpertEstimationException("Substitution cannot be performed because a schedule item is locked.");
                    }

                    // The quantity is recalculated from the rewritten formula before it is stored,
                    // so the item's formula and quantity stay consistent.
                    var quantity = _costScheduleQuantityCalculatorDomainService.Calculate(projectId, formula);

                    costScheduleItem.SetQuantityAffectingFormula(projectId, formula, quantity, out _);

                    // Prorata is applied only when the caller sent a request for this item with
                    // ApplyProrata set. Missing previous or new values are passed as 0; for
                    // example, PreviousValue 10 with NewValue null becomes Apply(10, 0,
                    // costEstimate).
                    if (prorataRequestsById.TryGetValue(costScheduleItem.Id, out var prorataRequest) && prorataRequest.ApplyProrata)
                    {
                        _prorataApplier.Apply(prorataRequest.PreviousValue ?? 0, prorataRequest.NewValue ?? 0, costEstimate);
                    }

                    changedCostScheduleItems.Add(costScheduleItem);
                }

                // Runs even if the quantity formula was unchanged, because the estimate's lines
                // can reference the targets on their own. Locks on those lines are checked against
                // the schedule item's id.
                if (SubstituteGlobalDefineInCostEstimate(projectId, costEstimate, costEstimateCalculationResult, globalDefinesToSubstitute, substituteGlobalDefine, costScheduleItem.Id, "Schedule Item", lockedEntityIds))
                {
                    changedCostScheduleItems.Add(costScheduleItem);
                }

                // Raised for every schedule item's cost estimate, whether or not anything in it
                // changed.
                DomainFacts.Raise(new ShardChanged(costEstimate));
            }

            if (changedCostScheduleItems.Any())
            {
                // The mixed set of changed items is split by concrete type, so each schedule gets
                // one calculation request listing only its own item ids.
                ScheduleScheduleItemsCalculation<DirectCostScheduleItem>(projectId, ScheduledCalculationType.DirectCostSchedule, changedCostScheduleItems);
                ScheduleScheduleItemsCalculation<OverheadCostScheduleItem>(projectId, ScheduledCalculationType.OverheadCostSchedule, changedCostScheduleItems);
            }
        }

        /// <summary>
        /// Only results that are group resource results are visited, and each one must have a
        /// matching group resource or the dictionary lookup throws. A changed estimate marks that
        /// resource's shard as changed and schedules a Resources calculation limited to its id.
        /// </summary>
        private void SubstituteGlobalDefineOnGroupResources(Guid projectId, ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, ISet<Guid> lockedEntityIds)
        {
            var groupResources = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork).GetResourcesOfTypeById<IGroupResource>();

            foreach (var resourceResult in _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.OfType<IGroupResourceCalculationResult>().ToArray())
            {
                var groupResource = groupResources[resourceResult.Id];

                if (SubstituteGlobalDefineInCostEstimate(projectId, groupResource.CostEstimate, resourceResult.CostEstimateCalculationResult, globalDefinesToSubstitute, substituteGlobalDefine, groupResource.Id, "Group Resource", lockedEntityIds))
                {
                    DomainFacts.Raise(new ShardChanged(groupResource));

                    UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.Resources, new[] { groupResource.Id });
                }
            }
        }

        /// <summary>
        /// Matrix cost estimate templates have their line results produced by
        /// CalculateMatrixTemplateCostEstimate, which runs once per template before substitution.
        /// When a template changes, only the matrix items built from that template are scheduled
        /// for recalculation. The lock id is the template's id.
        /// </summary>
        private void SubstituteGlobalDefineOnMatrixCostEstimateTemplates(Guid projectId, ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, ISet<Guid> lockedEntityIds)
        {
            foreach (var matrix in _matricesRepository.GetForWrite(projectId, UnitOfWork).ItemsById.Values)
            {
                foreach (var costEstimateTemplate in matrix.MatrixCostEstimateTemplateList.Items)
                {
                    var result = CalculateMatrixTemplateCostEstimate(projectId, matrix, costEstimateTemplate.CostEstimate);

                    if (SubstituteGlobalDefineInCostEstimate(projectId, costEstimateTemplate.CostEstimate, result, globalDefinesToSubstitute, substituteGlobalDefine, costEstimateTemplate.Id, "Matrix Cost Estimate Template", lockedEntityIds))
                    {
                        // This selects items whose MatrixCostEstimateTemplateId equals this
                        // template. If none match, an empty id array is still passed to
                        // ScheduleCalculation.
                        var matrixItemIds = matrix.MatrixItemList.Items.Where(mi => mi.MatrixCostEstimateTemplateId == costEstimateTemplate.Id).Select(mi => mi.Id).ToArray();

                        UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.MatrixItems, matrix.Id, matrixItemIds);
                    }
                }
            }
        }

        /// <summary>
        /// Quoters from all quotation comparisons are flattened into one dictionary by id. Each
        /// result quoter with a cost estimate result must match one of them. The quoter's
        /// independent cost estimate is translated to an entity and edited. The rewritten lines are
        /// then handed back through UpdateCostEstimateLineFormulas.
        /// </summary>
        private void SubstituteGlobalDefineOnQuotes(Guid projectId, ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, ISet<Guid> lockedEntityIds)
        {
            var comparisonQuotersById = _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork).SelectMany(c => c.QuoterList.Quoters).ToDictionaryWithCapacity(q => q.Id);

            foreach (var resultQuoter in _quotationComparisonCalculationResultsRepository.GetForRead(projectId).Results.SelectMany(qcr => qcr.Results))
            {
                if (resultQuoter.CostEstimateCalculationResult != null)
                {
                    var quoter = comparisonQuotersById[resultQuoter.Id];

                    var costEstimate = CostEstimateTranslation.ToEntity(quoter.IndependentCostEstimate); 

                    // This cast throws InvalidCastException if the translated entity does not
                    // implement IUpdatableCostEstimate.
                    if (SubstituteGlobalDefineInCostEstimate(projectId, (IUpdatableCostEstimate)costEstimate, resultQuoter.CostEstimateCalculationResult, globalDefinesToSubstitute, substituteGlobalDefine, quoter.Id, "Quoter", lockedEntityIds))
                    {
                        quoter.UpdateCostEstimateLineFormulas(projectId, costEstimate.Lines);
                    }
                }   
            }
        }

        /// <summary>
        /// Rewrites metric calculation sheet line formulas. The lock check uses the metric's id and
        /// runs as soon as any line references a target, even before the regex confirms a match.
        /// The dirty flag makes the MetricCalculationSheetChanged fact fire at most once per
        /// metric, however many lines changed.
        /// </summary>
        private void SubstituteGlobalDefineOnMetricCalculationSheets(Guid projectId, ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, ISet<Guid> lockedEntityIds)
        {
            var metricsById = _metricsControllerService.GetForWrite(projectId, UnitOfWork).ToDictionaryWithCapacity(m => m.Id);

            foreach (var metricCalculationResult in _metricCalculationResultsRepository.GetForRead(projectId).Results)
            {
                var metric = metricsById[metricCalculationResult.Id];
                var metricCalculationSheetLinesById = metric.CalculationSheet.Lines.ToDictionaryWithCapacity(l => l.Id);
                bool dirty = false;

                foreach (var metricCalculationSheetLineCalculationResult in metricCalculationResult.LineResults)
                {
                    // Every line result must match a line on the metric's sheet, or the dictionary
                    // lookup throws.
                    var metricCalculationSheetLine = metricCalculationSheetLinesById[metricCalculationSheetLineCalculationResult.Id];

                    var referencedGlobalDefines = metricCalculationSheetLineCalculationResult.ReferencedDefines.Where(rd => rd.Value.Scope == DefinedValueType.GlobalDefine).Select(rd => rd.Key).ToArray();
                    var candidateGlobalDefinesToSubstitute = globalDefinesToSubstitute.Intersect(referencedGlobalDefines).ToHashSet();

                    if (candidateGlobalDefinesToSubstitute.Any())
                    {
                        if (lockedEntityIds.Contains(metricCalculationResult.Id))
                        {
                            throw new ExpertEstimationException("Substitution cannot be performed because a Metric is locked.");
                        }

                        var formula = metricCalculationSheetLine.Formula;

                        if (SubstituteDefinesInFormula(candidateGlobalDefinesToSubstitute, substituteGlobalDefine, ref formula))
                        {
                            ((Domain.Models.Metrics.MetricCalculationSheetLineDomainModel)metricCalculationSheetLine).Formula = formula;

                            // Requests a project-wide Metrics calculation without ids. It may be
                            // requested once per changed line.
                            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.Metrics);

                            dirty = true;
                        }
                    }
                }

                if (dirty)
                {
                    DomainFacts.Raise(new MetricCalculationSheetChanged(projectId, metric));
                }
            }
        }

        /// <summary>
        /// Rewrites resource calculation template sheet lines. The lock is keyed by the template
        /// id. Each changed line requests a ResourceTemplates calculation without ids, and no
        /// domain fact is raised here.
        /// </summary>
        private void SubstituteGlobalDefineOnResourceCalculationTemplates(Guid projectId, ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, ISet<Guid> lockedEntityIds)
        {
            var resourceCalculationTemplates = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork).Items.ToDictionaryWithCapacity(t => t.Id);

            foreach (var templateResult in _resourceCalculationSheetCalculationResultsRepository.GetForRead(projectId).Items)
            {
                // Every stored sheet result must point at an existing template, and each of its
                // line results at a line of that template, or the dictionary lookups throw.
                var template = resourceCalculationTemplates[templateResult.TemplateId];

                var resultsByLineId = template.CalculationSheet.Lines.ToDictionaryWithCapacity(l => l.Id);

                foreach (var templateLineResult in templateResult.LineResults)
                {
                    var line = resultsByLineId[templateLineResult.Id];

                    var referencedGlobalDefines = templateLineResult.ReferencedDefines.Where(rd => rd.Value.Scope == DefinedValueType.GlobalDefine).Select(rd => rd.Key).ToArray();
                    var candidateGlobalDefinesToSubstitute = globalDefinesToSubstitute.Intersect(referencedGlobalDefines).ToHashSet();

                    if (candidateGlobalDefinesToSubstitute.Any())
                    {
                        if (lockedEntityIds.Contains(templateResult.TemplateId))
                        {
                            throw new ExpertEstimationException("Substitution cannot be performed because a Resource Calculation Template is locked.");
                        }

                        var formula = line.Formula;

                        if (SubstituteDefinesInFormula(candidateGlobalDefinesToSubstitute, substituteGlobalDefine, ref formula))
                        {
                            ((ResourceCalculationSheetLine)line).Formula = formula;

                            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.ResourceTemplates);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared by every cost-estimate-owning section. It returns false when either the estimate
        /// or its result is null, so owners without an estimate are skipped. It returns true if at
        /// least one line formula was rewritten, and then raises one
        /// CostEstimateGlobalDefinesChanged for the parent id. Callers decide what to recalculate
        /// from that return value.
        /// </summary>
        private bool SubstituteGlobalDefineInCostEstimate(Guid projectId, IUpdatableCostEstimate costEstimate, ICostEstimateCalculationResult result, ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, Guid parentEntityId, string parentDescription, ISet<Guid> lockedEntityIds)
        {
            if (costEstimate == null || result == null)
            {
                return false;
            }

            var resultLinesById = costEstimate.Lines.ToDictionaryWithCapacity(l => l.Id);

            bool changed = false;

            foreach (var costEstimateLineResult in result.LineResults)
            {
                var costEstimateLine = resultLinesById[costEstimateLineResult.Id];
                var referencedGlobalDefines = costEstimateLineResult.ReferencedDefines.Where(rd => rd.Value.Scope == DefinedValueType.GlobalDefine).Select(rd => rd.Key).ToArray();
                var candidateGlobalDefinesToSubstitute = globalDefinesToSubstitute.Intersect(referencedGlobalDefines).ToHashSet();

                // The lock is checked as soon as a line's result references a target. A locked
                // parent throws even if the regex would then find nothing to replace.
                if (candidateGlobalDefinesToSubstitute.Any())
                {
                    if (lockedEntityIds.Contains(parentEntityId))
                    {
                        throw new ExpertEstimationException($"Substitution cannot be performed because a {parentDescription} is locked.");
                    }

                    var formula = costEstimateLine.Formula;

                    if (SubstituteDefinesInFormula(candidateGlobalDefinesToSubstitute, substituteGlobalDefine, ref formula))
                    {
                        ((CostEstimateLine)costEstimateLine).SetFormula(formula);

                        changed = true;
                    }
                }
            }

            if (changed)
            {
                DomainFacts.Raise(new CostEstimateGlobalDefinesChanged(projectId, parentEntityId));
            }

            return changed;
        }

        /// <summary>
        /// Replaces, in place through the ref parameter, every occurrence of each target name with
        /// the replacement text, and reports whether anything changed. A null or whitespace-only
        /// formula is left as is and returns false. Names are applied one after another to the
        /// running result.
        /// </summary>
        private bool SubstituteDefinesInFormula(ISet<string> globalDefinesToSubstitute, string substituteGlobalDefine, ref string formula)
        {
            if (formula.IsNullOrWhiteSpace())
            {
                return false;
            }

            bool changed = false;
            var formulaResult = formula;

            foreach (var globalDefineToSubstitute in globalDefinesToSubstitute)
            {
                var globalDefineEscaped = Regex.Escape(globalDefineToSubstitute);

                // The negative lookahead (?!\w) stops a match on a prefix of a longer name.
                // Replacing HEIGHT in "#HEIGHT2+#HEIGHT" rewrites only the second reference,
                // giving "#HEIGHT2+#DEPTH" when the replacement is "#DEPTH".
                var globalDefineWithBracketsRegexComponent = $@"#\[{globalDefineEscaped}\](?!\w)";

                // Names for which IsUsableAsDefine holds can appear bare or bracketed, so both
                // forms are matched. Other names are matched only in the bracketed form. Example:
                // with target HEIGHT usable bare, "#Height*2+#[HEIGHT]" becomes "#DEPTH*2+#DEPTH",
                // since matching ignores case.
                var regexPattern = globalDefineToSubstitute.IsUsableAsDefine() ? $@"(#{globalDefineEscaped}(?!\w))|({globalDefineWithBracketsRegexComponent})" : globalDefineWithBracketsRegexComponent;

                // The IsMatch test only sets the changed flag. Replace alone would give back an
                // equal string but would not say whether anything matched.
                if (Regex.IsMatch(formulaResult, regexPattern, RegexOptions.IgnoreCase))
                {
                    formulaResult = Regex.Replace(formulaResult, regexPattern, substituteGlobalDefine, RegexOptions.IgnoreCase);
                    changed = true;
                }
            }

            formula = formulaResult;

            return changed;
        }

        /// <summary>
        /// Picks out the items of one concrete schedule item type from a mixed set and schedules a
        /// single calculation with their ids. Nothing is scheduled when none of that type are
        /// present.
        /// </summary>
        private void ScheduleScheduleItemsCalculation<TItemType>(Guid projectId, ScheduledCalculationType calculationType, IEnumerable<ICostScheduleItem> items)
            where TItemType : ICostScheduleItem
        {
            var itemsOfType = items.OfType<TItemType>().ToArray();

            if (itemsOfType.Any())
            {
                var itemIds = itemsOfType.Select(csi => csi.Id).ToArray();

                UnitOfWork.ScheduleCalculation(projectId, calculationType, itemIds);
            }
        }

        /// <summary>
        /// Calculates a matrix template's cost estimate into a fresh, empty result. Variables come
        /// from four sources: global defines, matrix defines, matrix attributes and take-off
        /// defines. The result's LineResults are handed to the context, so the calculator fills
        /// that same collection. Callers read back only the lines' ReferencedDefines.
        /// </summary>
        private CostEstimateCalculationResult CalculateMatrixTemplateCostEstimate(Guid projectId, IMatrix matrix, ICostEstimate costEstimate)
        {
            var globalVariables = GetGlobalVariables(projectId);
            var matrixVariables = GetMatrixVariables(matrix);
            var matrixAttributes = GetMatrixAttributes(matrix);
            var takeoffVariables = GetTakeoffVariables(projectId);

            var variables = new Variables(globalVariables, matrixVariables, matrixAttributes, takeoffVariables);
            var result = new CostEstimateCalculationResult(
                new ResourceUsage(),
                new MatrixItemUsage(),
                null,
                0,
                0);

            // Each calculation gets a new random context id. Template lines are keyed by
            // LineNumber for the executor, while the substitution code keys them by Id.
            var context = new MatrixItemCostEstimateCalculationContext(
                Guid.NewGuid(),
                variables,
                new Dictionary<Guid, IResourceCalculationResultSummary>(),
                string.Empty,
                1,
                0,
                0,
                new Dictionary<string, Guid>(),
                costEstimate.Lines.ToDictionaryWithCapacity(cel => cel.LineNumber),
                result.LineResults,
                _matrixItemCostEstimateLineFormulaExecutor, 
                costEstimate.Mode,
                costEstimate.EstimateRepresents,
                new List<ProjectMessage>());

            _costEstimateCalculator.Calculate(context, costEstimate, result, false);

            return result;
        }

        /// <summary>
        /// Gathers the defines of every take-off set in the project into one variable set, keeping
        /// each define's value and description.
        /// </summary>
        private GlobalVariables GetTakeoffVariables(Guid projectId)
        {
            var takeoffDefines = _takeOffSetRepository.GetForRead(projectId).Items.SelectMany(tos => tos.TakeOffDefineList.Items);

            var takeoffVariables = new GlobalVariables();

            foreach (var takeoffDefine in takeoffDefines)
            {
                takeoffVariables.SetValue(takeoffDefine.Name, takeoffDefine.Value, takeoffDefine.Description);
            }

            return takeoffVariables;
        }

        /// <summary>
        /// Registers every matrix attribute name with value 0. The name then resolves during the
        /// calculation, whatever value the attribute has on an individual matrix item.
        /// </summary>
        private GlobalVariables GetMatrixAttributes(IMatrix matrix)
        {
            var matrixAttributes = new GlobalVariables();

            matrix.MatrixAttributeList.Items.ForEach(md => matrixAttributes.SetValue(md.Name, 0, md.Description));

            return matrixAttributes;
        }

        private GlobalVariables GetMatrixVariables(IMatrix matrix)
        {
            var matrixVariables = new GlobalVariables();

            matrix.MatrixDefineList.Items.ForEach(md => matrixVariables.SetValue(md.Name, md.Value, md.Description));

            return matrixVariables;
        }

        /// <summary>
        /// Builds the project's global define variables with name, value, description and
        /// reference, for the matrix template calculation.
        /// </summary>
        private GlobalVariables GetGlobalVariables(Guid projectId)
        {
            var globalDefines = _globalDefineListRepository.GetForRead(projectId);

            var globalVariables = new GlobalVariables();

            foreach (var gd in globalDefines.Items)
            {
                globalVariables.SetValue(gd.Name, gd.Value, gd.Description, gd.Reference);
            }

            return globalVariables;
        }
    }
}

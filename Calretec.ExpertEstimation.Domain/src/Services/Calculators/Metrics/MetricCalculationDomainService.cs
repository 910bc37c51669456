/*
 * Computes every metric defined for a project and stores the results. Calculate reads the metric
 * definitions and builds a fresh sheet context for each one from the project's cost schedules,
 * margin settings, resources, code sets and user columns. It runs the sheet calculator on that
 * context and checks the total against the metric's minimum and maximum. One message list is
 * shared by all of the sheet contexts, so Project-source messages from every metric collect in it.
 * Only after all metrics finish, and only if cancellation was not requested, does it write the
 * results, queue the message replacement on the unit of work and raise a MetricsCalculated fact.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Translation.Metrics;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.Metrics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Metrics
{
	/// <summary>
	/// Each Calculate call recomputes all metrics of a single project and writes the results
	/// through the unit of work held by the base class.
	/// </summary>
	[Calculates(ScheduledCalculationType.Metrics)]
	public class MetricCalculationDomainService : DomainServiceThatWritesAggregates, IDoCalculations
	{
		#region Fields

		/// <summary>
		/// Source of the global defines that GetGlobalDefines copies into the sheet variables.
		/// </summary>
		readonly IGlobalDefinesQueryDomainService _globalDefineQueryDomainService;
		/// <summary>
		/// Source of the take-off defines that GetTakeOffVariables copies into the sheet variables.
		/// </summary>
		readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;
		readonly IMetricsControllerService _metricsControllerService;
		readonly IMetricsCalculationResultControllerService _metricCalculationResultControllerService;
		readonly Func<DateTimeOffset> _systemTime;
		/// <summary>
		/// Evaluates one metric's calculation sheet against the context that
		/// CreateCalculationSheetCalculationContext builds.
		/// </summary>
		readonly IMetricCalculationSheetCalculator _sheetCalculator;
		readonly IMetricCalculationSheetLineFormulaExecutor _sheetLineFormulaExecutor;
		readonly IResourceScheduleRepository _resourceRepository;
		readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
		readonly ICodeSetRepository _codeSetRepository;
		readonly ICodeSetDtoDomainService _codeSetDtoDomainService;
		readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
		readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
		readonly IDirectCostScheduleRepository _directCostScheduleRepository;
		readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
		readonly IMarginSettingsRepository _marginSettingsRepository;
		readonly IEstimatedCostsRepository _estimatedCostsRepository;
		readonly IMarginResultsRepository _marginResultsRepository;
		readonly IProjectRepository _projectRepository;
		readonly IProjectResultRepository _projectResultRepository;

		readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
		readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

		#endregion Fields

		#region Constructors

		public MetricCalculationDomainService(
			IUnitOfWork unitOfWork,
			IGlobalDefinesQueryDomainService globalDefineQueryDomainService,
			ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService,
			IMetricsControllerService metricsControllerService,
			IMetricsCalculationResultControllerService metricCalculationResultControllerService,
			IMetricCalculationSheetCalculator sheetCalculator,
			IMetricCalculationSheetLineFormulaExecutor sheetLineFormulaExecutor,
			IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
			IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
			IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
			IDirectCostScheduleRepository directCostScheduleRepository,
			IOverheadCostScheduleRepository overheadCostScheduleRepository,
			IMarginSettingsRepository marginSettingsRepository,
			IEstimatedCostsRepository estimatedCostsRepository,
			IMarginResultsRepository marginResultsRepository,
			IProjectRepository projectRepository,
			IProjectResultRepository projectResultRepository,
			IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
			IProjectMessageManagementDomainService projectMessageManagementDomainService,
			Func<DateTimeOffset> systemTime,
			IResourceScheduleRepository resourceRepository,
			ICodeSetRepository codeSetRepository, ICodeSetDtoDomainService codeSetDtoDomainService)
			: base(unitOfWork)
		{
			_globalDefineQueryDomainService = globalDefineQueryDomainService;
			_takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
			_metricsControllerService = metricsControllerService;
			_metricCalculationResultControllerService = metricCalculationResultControllerService;
			_sheetCalculator = sheetCalculator;
			_sheetLineFormulaExecutor = sheetLineFormulaExecutor;
			_resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
			_directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
			_overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
			_directCostScheduleRepository = directCostScheduleRepository;
			_overheadCostScheduleRepository = overheadCostScheduleRepository;
			_marginSettingsRepository = marginSettingsRepository;
			_estimatedCostsRepository = estimatedCostsRepository;
			_marginResultsRepository = marginResultsRepository;
			_projectRepository = projectRepository;
			_projectResultRepository = projectResultRepository;

			_projectMessagesQueryDomainService = projectMessagesQueryDomainService;
			_projectMessageManagementDomainService = projectMessageManagementDomainService;

			_systemTime = systemTime;
			_resourceRepository = resourceRepository;
			_codeSetRepository = codeSetRepository;
			_codeSetDtoDomainService = codeSetDtoDomainService;
		}

		#endregion Constructors

		#region Public methods

		/// <summary>
		/// Nothing is persisted until every metric has been calculated, so a cancelled run leaves
		/// the previous results and messages untouched.
		/// </summary>
		public void Calculate(ProjectScheduledCalculationContext context)
		{
			var metrics = _metricsControllerService.GetForRead(context.ProjectId, false);
			var metricResults = new List<IMetricCalculationSheetCalculationResultDomainModel>();

			var metricProjectMessages = new List<ProjectMessage>();
			// Shared by every metric's context, so messages raised by all sheets collect here and
			// later replace the Project-source messages as one set.
			var projectMessages = new List<ProjectMessage>();

            foreach (var metric in metrics)
            {
                // Returning here drops the results of metrics already calculated in this run
                // instead of writing a partial set.
                if (context.CancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // The empty result is keyed by the metric id and handed to the translation
                // together with the definition.
                var metricResult = new MetricCalculationSheetCalculationResultDomainModel(metric.Id);

                var metricCalculationModel = MetricsCalculationModelTranslation.ToCalculationModel(metric, metricResult);

                // The context is rebuilt for every metric, so each metric triggers a fresh read of
                // all the repositories used by CreateCalculationSheetCalculationContext.
                var context1 = CreateCalculationSheetCalculationContext(context.ProjectId, metricCalculationModel, projectMessages);

                _sheetCalculator.Calculate(context1, metricCalculationModel.CalculationSheet);

                // The sheet calculator leaves the metric's value on the context; it becomes the
                // model's Total before the result model is produced from it.
                metricCalculationModel.SetTotal(context1.CalculatedMetricResult);

                var result = MetricsCalculationModelTranslation.ToResultDomainModel(metricCalculationModel);

                metricResults.Add(result);

                // A metric with no total gets no range check and raises no range message.
                if (metricCalculationModel.Total != null)
                {
                    // If Minimum is null, the lifted comparison is false, so the cast to decimal
                    // only runs when a minimum exists. For example, a total of 3 against a minimum
                    // of 5 adds a below-minimum message carrying 5 and 3.
                    if (metricCalculationModel.Total < metricCalculationModel.Minimum)
                    {
                        metricProjectMessages.Add(new MetricBelowMinimumAllowableValueProjectMessage(
                            metricCalculationModel.Id,
                            metricCalculationModel.Name,
                            (decimal)metricCalculationModel.Minimum,
                            (decimal)metricCalculationModel.Total,
                            metricCalculationModel.ResultType));
                    }

                    // Same pattern for the upper bound: a total of 120 against a maximum of 100
                    // adds an exceeds-maximum message carrying 100 and 120, and a null Maximum
                    // adds nothing.
                    if (metricCalculationModel.Total > metricCalculationModel.Maximum)
                    {
                        metricProjectMessages.Add(new MetricExceedsMaximumAllowableValueProjectMessage(
                            metricCalculationModel.Id,
                            metricCalculationModel.Name,
                            (decimal)metricCalculationModel.Maximum,
                            (decimal)metricCalculationModel.Total,
                            metricCalculationModel.ResultType));
                    }
                }

            }

            // Checked again because cancellation can arrive while the last metric is still being
            // calculated.
            if (context.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Clear any messages related to the metrics and replace with new ones.
            _metricCalculationResultControllerService.GetForWrite(context.ProjectId, UnitOfWork);
            // Follows the GetForWrite call made with this unit of work, whose return value is not
            // kept, and replaces the whole stored result set with this run's results.
            _metricCalculationResultControllerService.Replace(context.ProjectId, metricResults.ToArray());
            _metricCalculationResultControllerService.UpdateLastCalculatedOnWriteBack();

            // The replacement is deferred to the unit of work. Both sources are replaced even when
            // their lists are empty, which removes earlier messages that no longer apply.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                    context.ProjectId, ProjectMessageSource.Metric, metricProjectMessages.ToArray());
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                    context.ProjectId, ProjectMessageSource.Project, projectMessages.ToArray());
            });

            // Carries the results of every metric from this run.
            DomainFacts.Raise(new MetricsCalculated(context.ProjectId, metricResults));
		
        }

		#endregion Public methods

		#region Private Methods

		/// <summary>
		/// Gathers the project-wide figures a metric sheet can reference. The calculated schedule
		/// results supply totals and resource usage, and the full schedule definitions supply item
		/// types, quantities, units and user column values.
		/// </summary>
		IMetricCalculationSheetCalculationContext CreateCalculationSheetCalculationContext(Guid projectId, IMetricCalculationModel metric, IList<ProjectMessage> projectMessages)
		{
			// Calculation results for the direct cost schedule, as opposed to the schedule
			// definition loaded two lines below.
			var directCostSchedule = _directCostScheduleCalculationResultsRepository.GetForRead(projectId, false);
			var directCostScheduleResourceTypeTotals = GetResourceTypeTotals(directCostSchedule.ItemsById.Values);
			var fullDirectCostSchedule = _directCostScheduleRepository.GetForRead(projectId, false);

			var overheadCostSchedule = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId, false);
			var overheadCostScheduleResourceTypeTotals = GetResourceTypeTotals(overheadCostSchedule.ItemsById.Values);
			var fullOverheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId, false);

			// Hidden items are taken from the direct cost schedule results only. Their costs and
			// resource totals are passed to the context as the obscured figures.
			var hiddenItems = directCostSchedule.ItemsById.Values
				.Where(r => r.IsHidden)
				.ToArray();

			// Hidden items with no estimated total count as zero.
			var totalCostsObscured = hiddenItems.Sum(r => r.CostEstimateEstimatedTotal.GetValueOrDefault());

			// Like the other per-type totals, this skips summation and effectively excluded items.
			var totalResourcesObscured = GetResourceTypeTotals(hiddenItems);

			var marginSettings = _marginSettingsRepository.GetForRead(projectId, false);

			// total of risks and opportunities
			var riskAndOpportunities = marginSettings.ProjectMarginSettings.RiskAndOpportunities;
			// Each risk or opportunity is weighted by its likelihood. Labour 1000 at
			// PercentageLikely 25 adds 1000 × (25 / 100) = 250. A missing amount or a missing
			// percentage adds 0.
			var riskAndOpportunityResourceTypeDictionary = GenerateResourceTypeTotals(
				riskAndOpportunities.Sum(ro => ro.Labour.GetValueOrDefault() * (ro.PercentageLikely.GetValueOrDefault() / 100)),
				riskAndOpportunities.Sum(ro => ro.Material.GetValueOrDefault() * (ro.PercentageLikely.GetValueOrDefault() / 100)),
				riskAndOpportunities.Sum(ro => ro.Plant.GetValueOrDefault() * (ro.PercentageLikely.GetValueOrDefault() / 100)),
				riskAndOpportunities.Sum(ro => ro.Subcontract.GetValueOrDefault() * (ro.PercentageLikely.GetValueOrDefault() / 100)),
				riskAndOpportunities.Sum(ro => ro.Other.GetValueOrDefault() * (ro.PercentageLikely.GetValueOrDefault() / 100))
				);
			// Adds the five weighted resource-type totals into a single figure.
			var riskAndOpportunityTotal = riskAndOpportunityResourceTypeDictionary.Sum(kvp => kvp.Value);

			// total of premargins
			var premarginAdjustments = marginSettings.ProjectMarginSettings.PremarginAdjustments;
			// Premargin adjustments are summed per resource type with no weighting, and missing
			// amounts count as zero.
			var premarginAdjustmentsResourceTypeDictionary = GenerateResourceTypeTotals(
				premarginAdjustments.Sum(ro => ro.Labour.GetValueOrDefault()),
				premarginAdjustments.Sum(ro => ro.Material.GetValueOrDefault()),
				premarginAdjustments.Sum(ro => ro.Plant.GetValueOrDefault()),
				premarginAdjustments.Sum(ro => ro.Subcontract.GetValueOrDefault()),
				premarginAdjustments.Sum(ro => ro.Other.GetValueOrDefault()));
			var premarginAdjustmentTotal = premarginAdjustmentsResourceTypeDictionary.Sum(kvp => kvp.Value);

			var project = _projectRepository.GetForRead(projectId, false);

			// Maps each schedule user column id to its reference, so sheets can resolve column
			// values by reference.
			var projectScheduleUserColumns = project
				.ProjectUserColumns
				.ScheduleUserColumns
				.ToDictionaryWithCapacity(s => s.Id, s => s.Reference);

			var projectResourceUserColumns = project
				.ProjectUserColumns
				.ResourceUserColumns
				.ToDictionaryWithCapacity(userDefinedColumn => userDefinedColumn.Id, userDefinedColumn => userDefinedColumn.Reference);

			var projectResult = _projectResultRepository.GetForRead(projectId, false);

			// Combines the resource usage of the direct and overhead schedule results into one
			// aggregate, each added with a factor of 1.
			var aggregateResourceUsage = new ResourceUsage();

			aggregateResourceUsage.AddQuantities(
				new[]
				{
					directCostSchedule.ResourceUsage,

					overheadCostSchedule.ResourceUsage,
				},
				1m);

			// Resources from the resource schedule, keyed by id and reduced to the few fields a
			// metric can read.
			var resourcesById = ResourceCalculationModels(projectId);
			var resourceCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId, false)
				.ItemsById.Values.ToDictionaryWithCapacity(r => r.Id, r => (IResourceCalculationResultSummary)r);
			// Sheets see the global defines and the take-off defines as their variables.
			var globalVariables1 = new Variables(
				GetGlobalDefines(projectId),
				takeOffVariables: GetTakeOffVariables(projectId));

			// Direct and overhead schedule items go into one lookup keyed by id, tagged with the
			// schedule each came from.
			var scheduleItemsById = fullDirectCostSchedule
				.ItemsById
				.Values
				.ToDictionaryWithCapacity(i => i.Id,
					i => (IMetricCostScheduleItemCalculationModel)
						new MetricCostScheduleItemCalculationModel
						{
							Id = i.Id,
							CostScheduleType = CostScheduleType.DirectCostSchedule,
							IsRoot = i.IsRoot,
							Quantity = i.Quantity,
							Unit = i.Unit,
							UserColumnValues = i.UserColumnValues
						});

			// An overhead item is added only when its id is not already present, so a direct item
			// wins on a clash.
			scheduleItemsById.AddRangeIfKeysNotPresent(
				fullOverheadCostSchedule
					.ItemsById
					.Values
					.ToDictionaryWithCapacity(i => i.Id,
						i => (IMetricCostScheduleItemCalculationModel)
							new MetricCostScheduleItemCalculationModel
							{
								Id = i.Id,
								CostScheduleType = CostScheduleType.OverheadCostSchedule,
								IsRoot = i.IsRoot,
								Quantity = i.Quantity,
								Unit = i.Unit,
								UserColumnValues = i.UserColumnValues
							}));

			// Only Contributing items from either schedule are eligible for the per-item resource
			// usage below.
			var itemsToInclude = fullDirectCostSchedule
				.ItemsById
				.Values.Where(i => i.ItemType == CostScheduleItemType.Contributing)
				.Select(i => i.Id).ToHashSet();

			itemsToInclude.AddRange(
				fullOverheadCostSchedule
					.ItemsById
					.Values
					.Where(i => i.ItemType == CostScheduleItemType.Contributing)
					.Select(i => i.Id)
				);

			// Per-item resource usage is kept only for items that have a quantity, are not
			// effectively excluded, are not summations and are Contributing. The direct schedule
			// is added first, so a direct entry wins when the overhead schedule repeats an id.
			var costScheduleResourceUsagesByItemId = directCostSchedule
				.ItemsById
				.Values
				.Where(d => d.Quantity != null && !d.IsEffectivelyExcluded && !d.IsSummation && itemsToInclude.Contains(d.Id))
				.ToDictionaryWithCapacity(s => s.Id, s => s.CostEstimateResourceUsage);

			costScheduleResourceUsagesByItemId.AddRangeIfKeysNotPresent(
				overheadCostSchedule
					.ItemsById
					.Values
					.Where(d => d.Quantity != null && !d.IsEffectivelyExcluded && !d.IsSummation && itemsToInclude.Contains(d.Id))
					.ToDictionaryWithCapacity(s => s.Id, s => s.CostEstimateResourceUsage));

			// The Select is deferred: the DTO conversion runs whenever the context enumerates this
			// sequence, and again on each further enumeration.
			IEnumerable<CodeSetDto> su4DtosWithResults =
				_codeSetRepository
					.GetForRead(projectId, false)
					.Items
					.Select(codeSet => _codeSetDtoDomainService.ToCodeSetWithItemsAndAllocationResultsDto(
							projectId,
							codeSet));

			// Messages raised by the sheet go to the shared projectMessages list under the Project
			// source. The direct schedule total is passed as is, while a missing overhead total
			// becomes 0.
			var context = new MetricCalculationSheetCalculationContext(
				metric.Id,
				globalVariables1,
				metric.CalculationSheet,
				metric.Name,
                metric.Minimum,
                metric.Maximum,
				ProjectMessageSource.Project,
				_sheetLineFormulaExecutor,
				projectMessages,
				directCostScheduleResourceTypeTotals,
                directCostSchedule.Total,
                overheadCostScheduleResourceTypeTotals,
				overheadCostSchedule.Total.GetValueOrDefault(),
				totalResourcesObscured,
				totalCostsObscured,
				riskAndOpportunityResourceTypeDictionary,
				riskAndOpportunityTotal,
				premarginAdjustmentsResourceTypeDictionary,
				premarginAdjustmentTotal,
                _estimatedCostsRepository.GetForRead(projectId, false).ProjectEstimatedCosts.Total,
				_marginResultsRepository.GetForRead(projectId, false).ProjectMarginResults.MarginTotal,
				marginSettings.ProjectMarginSettings.PostMarginAdjustments.Sum(a => a.Amount.GetValueOrDefault()),
				directCostSchedule.ProvisionalSumTotal,
				projectResult.ProjectTotal.GetValueOrDefault(),
                aggregateResourceUsage.ResourceQuantities,
				aggregateResourceUsage.UnitQuantities,
				resourcesById,
				resourceCalculationResults,
				costScheduleResourceUsagesByItemId,
				projectScheduleUserColumns,
				projectResourceUserColumns,
				scheduleItemsById,
                su4DtosWithResults
				);

			return context;
		}

		/// <summary>
		/// Always returns all five resource types, and a null amount becomes 0.
		/// </summary>
		IDictionary<ResourceType, decimal> GenerateResourceTypeTotals(
			decimal? labour,
			decimal? material,
			decimal? plant,
			decimal? subcontract,
			decimal? other)
		{
			return new Dictionary<ResourceType, decimal>
			{
				{ ResourceType.Labour, labour.GetValueOrDefault() },
				{ ResourceType.Material, material.GetValueOrDefault() },
				{ ResourceType.Plant, plant.GetValueOrDefault() },
				{ ResourceType.Subcontract, subcontract.GetValueOrDefault() },
				{ ResourceType.Other, other.GetValueOrDefault() },
			};
		}

		/// <summary>
		/// Sums each resource type's estimated totals over items that are neither summations nor
		/// effectively excluded. For example, two items with Labour 100 and 50 and a null Material
		/// give Labour 150 and Material 0. Unlike GenerateResourceTypeTotals, only resource types
		/// that appear on some item become keys.
		/// </summary>
		static Dictionary<ResourceType, decimal> GetResourceTypeTotals(
			IEnumerable<ICostScheduleItemCalculationResult> costScheduleItemResults)
		{
			return costScheduleItemResults.Where(r => !r.IsSummation && !r.IsEffectivelyExcluded)
				.SelectMany(r => r.ResourceTypeCostEstimateTotals)
				.GroupBy(rtt => rtt.Key)
				.Select(g => new { ResourceType = g.Key, Total = g.Sum(r => r.Value.GetValueOrDefault()) })
				.ToDictionaryWithCapacity(r => r.ResourceType, r => r.Total);
		}

		/// <summary>
		/// Builds a variable set from the global defines alone, without the take-off variables.
		/// </summary>
		Variables GetGlobalVariables(Guid projectId)
		{
			var globalVariables1 = new Variables(
				GetGlobalDefines(projectId));
			return globalVariables1;
		}

		/// <summary>
		/// Builds a variable set from the take-off defines alone.
		/// </summary>
		Variables TakeOffVariables(Guid projectId)
		{
			var variables = new Variables(
				GetTakeOffVariables(projectId));
			return variables;
		}

		/// <summary>
		/// When the query returns nothing, an empty variable set is returned rather than null.
		/// </summary>
		GlobalVariables GetGlobalDefines(Guid projectId)
		{
			var globalDefines = new GlobalVariables();
			var globalDefine = _globalDefineQueryDomainService.GetGlobalDefines(projectId);
			if (globalDefine != null)
			{
				foreach (var s in globalDefine.GlobalDefines)
				{
					// Each define is stored under its name, with its value, description and
					// reference.
					globalDefines.SetValue(s.Name, s.Value, s.Description, s.Reference);
				}
			}
			return globalDefines;
		}

		GlobalVariables GetTakeOffVariables(Guid projectId)
		{
			var takeOffGlobalDefines = _takeOffDefinesQueryDomainService.GetTakeOffDefines(projectId);
			var globalVariables = new GlobalVariables();
			// Take-off defines are stored by name with value and description; no reference is
			// passed, unlike the global defines.
			foreach (var a in takeOffGlobalDefines.TakeOffDefineList.TakeOffDefines)
			{
				globalVariables.SetValue(a.Name, a.Value, a.Description);
			}

			return globalVariables;
		}

		/// <summary>
		/// Every resource in the project's resource schedule, keyed by its Id.
		/// </summary>
		Dictionary<Guid, IMetricResourceCalculationModel> ResourceCalculationModels(Guid projectId)
		{
			return _resourceRepository.GetForRead(projectId, false)
				.ItemsById.Values.Select(ResourceAsMetricResourceCalculationModel)
				.ToDictionaryWithCapacity(resource => resource.Id);
		}

		/// <summary>
		/// Supplier is read only from resources that implement IBaseResource; for any other
		/// resource it is null.
		/// </summary>
		static IMetricResourceCalculationModel ResourceAsMetricResourceCalculationModel(IResource resource)
		{
			var baseResource = resource as IBaseResource;

			return new MetricResourceCalculationModel
			{
				Id = resource.Id,
				Supplier = baseResource?.Supplier,
				UserColumnValues = resource.UserColumnValues
			};
		}

		#endregion Private Methods
	}
}

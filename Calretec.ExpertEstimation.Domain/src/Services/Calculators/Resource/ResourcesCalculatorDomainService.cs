/*
 * Recalculates a project's resource schedule results, either as a scheduled calculation for a set
 * of ids or for resources passed in by CalculatePastedResources. Both entry points use
 * BuildContext to build an IResourceScheduleCalculationContext from the project, results,
 * templates, calendar results, global variables and carbon profiles. They hand it to the resource
 * calculator and read the latest results back from the context. Results that count as calculated
 * raise ShardChanged facts and one ResourceResultsCalculated fact, and the result set is written
 * to the write-side results aggregate through the unit of work. The scheduled path also gathers
 * project messages and replaces the stored Resources and GroupResources messages in a unit-of-work
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.GroupResources;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;

/// <summary>
/// Tagged for the Resources scheduled calculation type; Calculate serves IDoCalculations and
/// CalculatePastedResources serves IPastedResourceCalculator.
/// </summary>
[Calculates(ScheduledCalculationType.Resources)]
public class ResourcesCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations, IPastedResourceCalculator
{
    /// <summary>
    /// Decides whether a non-group result differs from its previous value; HasResultsChanged uses
    /// it.
    /// </summary>
    private readonly IResultComparer<IBaseResourceCalculationResult> _baseResourceResultComparer;
    private readonly IGlobalVariablesQueryDomainService _globalVariablesQueryDomainService;
    /// <summary>
    /// Decides whether a group result differs from its previous value; HasResultsChanged uses it.
    /// </summary>
    private readonly IResultComparer<IGroupResourceCalculationResult> _groupResourceResultComparer;

    /// <summary>
    /// Used only inside the deferred callback in Calculate, to replace stored messages one source
    /// at a time.
    /// </summary>
    private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
    private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
    private readonly IProjectRepository _projectRepository;

    private readonly IProjectResultRepository _projectResultRepository;

    private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
    private readonly IResourceCalculator _resourceCalculator;
    private readonly IResourceReferenceDetector _resourceReferenceDetector;
    /// <summary>
    /// Calculate reads the schedule twice: once to expand references, and again inside
    /// BuildContext.
    /// </summary>
    private readonly IResourceScheduleRepository _resourceScheduleRepository;
    /// <summary>
    /// Read in BuildContext for the previous results, and opened for write by both entry points to
    /// store the new ones.
    /// </summary>
    private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleResultsRepository;

    private readonly ITemplateCalendarCalculationResultsRepository _templateCalendarCalculationResultsRepository;
    private readonly ICarbonProfileRepository _carbonProfileRepository;

    /// <summary>
    /// The unit of work goes to the base class, which exposes it as UnitOfWork for write access,
    /// and Calculate registers its message callback there.
    /// </summary>
    public ResourcesCalculatorDomainService(
        IUnitOfWork unitOfWork,
        IGlobalVariablesQueryDomainService globalVariablesQueryDomainService,
        IResourceScheduleRepository resourceScheduleRepository,
        IResourceScheduleCalculationResultsRepository resourceScheduleResultsRepository,
        IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
        ITemplateCalendarCalculationResultsRepository templateCalendarCalculationResultsRepository,
        IProjectRepository projectRepository,
        IProjectResultRepository projectResultRepository,
        IResourceReferenceDetector resourceReferenceDetector,
        IResourceCalculator resourceCalculator,
        IResultComparer<IBaseResourceCalculationResult> baseResourceResultComparer,
        IResultComparer<IGroupResourceCalculationResult> groupResourceResultComparer,
        IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
        IProjectMessageManagementDomainService projectMessageManagementDomainService,
        ICarbonProfileRepository carbonProfileRepository) : base(unitOfWork)
    {
        _globalVariablesQueryDomainService = globalVariablesQueryDomainService;
        _resourceScheduleRepository = resourceScheduleRepository;
        _resourceScheduleResultsRepository = resourceScheduleResultsRepository;
        _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
        _templateCalendarCalculationResultsRepository = templateCalendarCalculationResultsRepository;
        _projectRepository = projectRepository;
        _projectResultRepository = projectResultRepository;
        _resourceReferenceDetector = resourceReferenceDetector;
        _resourceCalculator = resourceCalculator;
        _baseResourceResultComparer = baseResourceResultComparer;
        _groupResourceResultComparer = groupResourceResultComparer;
        _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        _projectMessageManagementDomainService = projectMessageManagementDomainService;
        _carbonProfileRepository = carbonProfileRepository;
    }

    /// <summary>
    /// Cancellation is checked before any work, after the calculator runs and before persisting.
    /// Any early return skips writing results and registering the message callback, so stored
    /// messages are left as they were.
    /// </summary>
    public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
    {
        if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
        {
            return;
        }

        var resourceScheduleForExpansion = _resourceScheduleRepository.GetForRead(scheduledCalculationContext.ProjectId);
        // Widens the requested ids to every resource that references them directly or indirectly.
        // This id-to-name map decides what the calculator runs and which stored messages are
        // dropped later.
        var resourceNamesToCalculateById =
            _resourceReferenceDetector.GetDirectAndIndirectReferences(scheduledCalculationContext.Ids,
                resourceScheduleForExpansion.ItemsById.Values);

        var projectMessages = new List<ProjectMessage>();
        // The check may add one message first; the calculator then appends its own messages
        // through the context.
        CheckForUnfinishedGroupResources(scheduledCalculationContext.ProjectId, projectMessages);
        var context = BuildContext(scheduledCalculationContext.ProjectId, scheduledCalculationContext.CancellationToken,
            projectMessages, resourceNamesToCalculateById);
        _resourceCalculator.Calculate(context);

        if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
        {
            return;
        }

        // This set is later written whole with SetResults, not only the entries that changed.
        var newResults = context.GetLatestResourceScheduleResults();

        // Opened before the loop, but it is only changed when at least one result counts as
        // calculated.
        var resourceScheduleResults =
            _resourceScheduleResultsRepository.GetForWrite(scheduledCalculationContext.ProjectId, UnitOfWork);
        var resultsThatCalculatedById = new Dictionary<Guid, IResourceCalculationResult>();
        var resourcesThatCalculatedById = new Dictionary<Guid, IResource>();
        foreach (var resourceResult in newResults)
        {
            // A result counts as calculated when there was no old result with its id, or when the
            // comparer reports a difference. A result equal to its old one raises no ShardChanged
            // and is not in the fact's results.
            if (!context.OldResourceCalculationResultsById.ContainsKey(resourceResult.Id) ||
                HasResultsChanged(context.OldResourceCalculationResultsById[resourceResult.Id], resourceResult))
            {
                resultsThatCalculatedById[resourceResult.Id] = resourceResult;

                DomainFacts.Raise(new ShardChanged(resourceResult));
            }

            // This runs for every new result, changed or not, so the resource map can hold
            // resources whose results were not recalculated.
            if (context.ResourcesById.TryGetValue(resourceResult.Id, out var resource))
            {
                resourcesThatCalculatedById[resourceResult.Id] = resource;
            }
        }

        if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
        {
            return;
        }

        // With no changed results, no fact is raised, nothing is stored and LastCalculated keeps
        // its previous value.
        if (resultsThatCalculatedById.Any())
        {
            // The final false is the importing flag, which CalculatePastedResources passes through
            // from its caller.
            DomainFacts.Raise(new ResourceResultsCalculated(scheduledCalculationContext.ProjectId,
                resultsThatCalculatedById,
                resourcesThatCalculatedById, context.ResourceLastModifiedDatesById.None(), false));
            resourceScheduleResults.SetResults(newResults);
            resourceScheduleResults.LastCalculated = DateTimeOffset.Now;
        }

        // Runs later through the unit of work and captures projectMessages and the id-to-name map
        // built above.
        UnitOfWork.AddProjectMessageUpdateCallback(() =>
        {
            var activeProjectMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSources(
                scheduledCalculationContext.ProjectId,
                [ProjectMessageSource.Resources, ProjectMessageSource.GroupResources]);
            // Stored messages survive only for resources outside this calculation. A message is
            // dropped when its EntityName equals a recalculated resource's name (an ordinal,
            // case-sensitive comparison) or when its EntityId is one of the recalculated ids.
            activeProjectMessages.Remove(pm =>
                resourceNamesToCalculateById.Values.Any(name =>
                    name.ToString(CultureInfo.InvariantCulture) == pm.EntityName)
                || resourceNamesToCalculateById.Keys.Contains(pm.EntityId));
            // Always dropped from the stored set, because CheckForUnfinishedGroupResources adds a
            // new one whenever the check still finds unfinished ids.
            activeProjectMessages.Remove(pm => pm.GetType() == typeof(UnfinishedGroupResourceProjectMessage));
            
            projectMessages.AddRange(activeProjectMessages);
            
            // Messages are split by Source: GroupResources messages go to that source and every
            // other message to Resources.
            var groupResourceProjectMessagesToStore = projectMessages.Where(p => p.Source == ProjectMessageSource.GroupResources).ToArray();
            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(scheduledCalculationContext.ProjectId,
                ProjectMessageSource.GroupResources, groupResourceProjectMessagesToStore);
            // Except also removes duplicates under ProjectMessage equality, so repeated messages
            // are stored once.
            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                scheduledCalculationContext.ProjectId,
                ProjectMessageSource.Resources, projectMessages.Except(groupResourceProjectMessagesToStore).ToArray());
        });
    }

    /// <summary>
    /// Runs without cancellation (default token), with no old-versus-new comparison and no message
    /// callback. It always raises ResourceResultsCalculated and stores results, even when nothing
    /// was calculated.
    /// </summary>
    public void CalculatePastedResources(Guid projectId,
        IDictionary<IResource, DateTimeOffset> createdResourceWithRateLastChanged, bool importingResources = false)
    {
        var projectMessages = new List<ProjectMessage>();
        // Ordering by a bool descending puts base resources first and group resources after.
        // OrderByDescending is stable, so each part keeps its input order.
        var createdBaseResourceWithRateLastChanged =
            createdResourceWithRateLastChanged.OrderByDescending(r => r.Key is IBaseResource).ToArray();
        var resourceNamesToCalcById = createdBaseResourceWithRateLastChanged.ToDictionaryWithCapacity(
            i => i.Key.Id, i => i.Key.Name);
        // The rate-last-changed dates become the context's modified dates; the scheduled path
        // passes null instead.
        var resourcesWithRateLastChanged = createdBaseResourceWithRateLastChanged.ToDictionaryWithCapacity(
            i => i.Key.Id, i => i.Value);
        var context = BuildContext(projectId, default, projectMessages, resourceNamesToCalcById,
            resourcesWithRateLastChanged);
        // Passing true makes the calculator return the ids it calculated. Those ids, rather than a
        // comparison with old results, decide which results count as calculated.
        var calculatedIds = _resourceCalculator.Calculate(context, true);


        var resourceScheduleResults = _resourceScheduleResultsRepository.GetForWrite(projectId, UnitOfWork);
        var newResults = context.GetLatestResourceScheduleResults();
        var resultsThatCalculatedById = new Dictionary<Guid, IResourceCalculationResult>();
        newResults.Where(result =>
                calculatedIds.Contains(result.Id))
            .ForEach(r =>
            {
                DomainFacts.Raise(new ShardChanged(r));

                resultsThatCalculatedById[r.Id] = r;
            });

        // Only resources from the input whose ids were calculated appear here. A dependent
        // resource that was also recalculated has a result in the fact but no resource entry.
        var resourcesThatCalculatedById = createdResourceWithRateLastChanged
            .Where(kvp => calculatedIds.Contains(kvp.Key.Id))
            .ToDictionaryWithCapacity(k => k.Key.Id, v => v.Key);

        DomainFacts.Raise(new ResourceResultsCalculated(projectId, resultsThatCalculatedById,
            resourcesThatCalculatedById, context.ResourceLastModifiedDatesById.None(),
            importingResources));
        resourceScheduleResults.SetResults(newResults);
        resourceScheduleResults.LastCalculated = DateTimeOffset.Now;
    }

    /// <summary>
    /// Adds one message carrying every unfinished group resource id, or nothing when the check
    /// finds none (null or empty).
    /// </summary>
    private static void CheckForUnfinishedGroupResources(Guid projectId,
        List<ProjectMessage> projectMessages)
    {
        var check = new UnfinishedGroupResourcesForSpreadCalculationCheck(projectId);
        DomainChecks.Check(check);
        if (!check.UnfinishedGroupResourceIds.IsNullOrEmpty())
        {
            projectMessages.Add(
                new UnfinishedGroupResourceProjectMessage(check.UnfinishedGroupResourceIds.ToArray(), projectId));
        }
    }

    /// <summary>
    /// Loads read-side aggregates for the project and indexes them into dictionaries for the
    /// calculator. Previous results come from the read-side results aggregate, so they reflect
    /// stored results, not what the caller is about to write.
    /// </summary>
    private IResourceScheduleCalculationContext BuildContext(Guid projectId,
        CancellationToken calculationCancellation,
        IList<ProjectMessage> projectMessages, IDictionary<Guid, string> resourceNamesToCalculateById,
        Dictionary<Guid, DateTimeOffset> resourceModifiedDatesById = null)
    {
        var project = _projectRepository.GetForRead(projectId);
        var projectResult = _projectResultRepository.GetForRead(projectId);
        var resourceSchedule = _resourceScheduleRepository.GetForRead(project.Id);
        var resourceScheduleResults = _resourceScheduleResultsRepository.GetForRead(project.Id);
        var resourceCalculationTemplates = _resourceCalculationTemplatesRepository.GetForRead(project.Id);
        var templateCalendarCalculationResults = _templateCalendarCalculationResultsRepository.GetForRead(project.Id);
        var carbonProfiles = _carbonProfileRepository.GetForRead(projectId);
        var resourceFoldersDict =
            resourceSchedule.CategoryFolders.ToDictionaryWithCapacity(i => i.Id, v => v);
        // Lets the calculator tell a resource type from its base folder id.
        var baseResourceTypeFolderIds = GetBaseResourceTypeFolderIds(resourceSchedule);
        var resourcesDict = resourceSchedule.ItemsById;
        var resultsDict = resourceScheduleResults.ItemsById;
        var projectWithResult = new ResourceScheduleCalculationProjectContext(project, projectResult);
        var globalVariables = _globalVariablesQueryDomainService.GetGlobalVariables(projectId);
        var templateDict = resourceCalculationTemplates.Items.ToDictionaryWithCapacity(i => i.Id, i => i);
        // Calendar results are keyed by TemplateId, so one entry per template is expected.
        var templateCalendarCalculationResultDict =
            templateCalendarCalculationResults.Items.ToDictionaryWithCapacity(i => i.TemplateId, i => i);
        // The factor count is passed alongside the mapping as the last context argument.
        var carbonFactorGroupingToIdDict = 
            CalculateFactorGroupingToFactorIdMapping(carbonProfiles.FactorsById,
                carbonProfiles.FactorIdByGrouping);
        return new ResourceScheduleCalculationContext(resourcesDict, resultsDict, projectMessages, projectWithResult,
            globalVariables, resourceNamesToCalculateById,
            templateDict, templateCalendarCalculationResultDict, calculationCancellation, baseResourceTypeFolderIds,
            resourceFoldersDict,
            resourceModifiedDatesById, carbonProfiles.ItemsById, carbonFactorGroupingToIdDict, carbonProfiles.FactorsById.Count);
    }

    /// <summary>
    /// Maps each carbon factor's id to the factor id registered for its grouping text. For example,
    /// factor A with Grouping "STEEL" and a stored pair "steel" to B gives A to B, compared with
    /// the current culture ignoring case. Factors whose grouping is blank, whitespace or unmatched
    /// get no entry.
    /// </summary>
    private static IDictionary<Guid, Guid> CalculateFactorGroupingToFactorIdMapping(IReadOnlyDictionary<Guid, ICarbonFactor> factorsById, IReadOnlyDictionary<string, Guid> carbonProfilesFactorIdByGrouping)
    {
        var carbonFactorGroupingToIdDict = new Dictionary<Guid, Guid>();
        // Groupings match ignoring case, as in CarbonProfiles; stored keys differing only in case keep the first.
        var factorIdByGrouping = carbonProfilesFactorIdByGrouping
            .GroupBy(pair => pair.Key, StringComparer.CurrentCultureIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First().Value, StringComparer.CurrentCultureIgnoreCase);
        foreach (var factor in factorsById.Values)
        {
            if (!string.IsNullOrWhiteSpace(factor.Grouping) &&
                factorIdByGrouping.TryGetValue(factor.Grouping, out var factorId))
            {
                carbonFactorGroupingToIdDict.Add(factor.Id, factorId);
            }
        }

        return carbonFactorGroupingToIdDict;
    }

    /// <summary>
    /// The comparer is chosen by the old result's ResourceType alone. The as casts give null for an
    /// object that does not implement the cast interface.
    /// </summary>
    private bool HasResultsChanged(IResourceCalculationResult old, IResourceCalculationResult current)
    {
        var comparer = old.ResourceType == ResourceType.Group
            ? _groupResourceResultComparer.AreResultsDifferent(old as IGroupResourceCalculationResult,
                current as IGroupResourceCalculationResult)
            : _baseResourceResultComparer.AreResultsDifferent(old as IBaseResourceCalculationResult,
                current as IBaseResourceCalculationResult);
        return comparer;
    }

    /// <summary>
    /// Builds one entry for each of the six listed resource types. The collection initializer calls
    /// Add, so two types sharing a base folder id would throw ArgumentException.
    /// </summary>
    private static Dictionary<Guid, ResourceType> GetBaseResourceTypeFolderIds(
        ResourceSchedule resourceSchedule)
    {
        return new Dictionary<Guid, ResourceType>
        {
            {resourceSchedule.GetBaseFolderId(ResourceType.Other), ResourceType.Other},
            {resourceSchedule.GetBaseFolderId(ResourceType.Labour), ResourceType.Labour},
            {resourceSchedule.GetBaseFolderId(ResourceType.Plant), ResourceType.Plant},
            {resourceSchedule.GetBaseFolderId(ResourceType.Material), ResourceType.Material},
            {resourceSchedule.GetBaseFolderId(ResourceType.Subcontract), ResourceType.Subcontract},
            {resourceSchedule.GetBaseFolderId(ResourceType.Group), ResourceType.Group}
        };
    }
}

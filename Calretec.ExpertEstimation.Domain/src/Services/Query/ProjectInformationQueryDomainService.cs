/*
 * Assembles read-only information about a project: a map from each project's id to its password
 * flag, and a ProjectInformationDto that combines the project entity's fields with its policies,
 * note, formatting and a feature-usage summary. GetProjectInformation loads the project and fails
 * if it is missing, then hands off to GetFeatureUsageTotalsDto. That method reads each per-project
 * aggregate and reduces it to presence flags or per-item dictionaries. Direct and overhead cost
 * estimates are merged into one lookup by id, so schedule items from both schedules can be checked
 * for question and managed defines the same way. Repositories are accessed only through
 * GetForRead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Query;

/// <summary>
/// Every repository and query service arrives as a primary constructor parameter and is captured
/// for the lifetime of the instance; the methods below use them directly instead of through fields.
/// </summary>
public class ProjectInformationQueryDomainService(IProjectRepository projectRepository,
        IMatricesRepository matricesRepository,
        ISpreadGroupsRepository spreadGroupsRepository,
        ICodeSetRepository codeSetRepository,
        ITakeOffSetRepository takeOffSetRepository,
        IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
        IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
        IDirectCostScheduleRepository directCostScheduleRepository,
        IOverheadCostScheduleRepository overheadCostScheduleRepository,
        ICashFlowScenariosRepository cashFlowScenariosRepository,
        IQuotationComparisonRepository quotationComparisonRepository,
        IResourceScheduleRepository resourceScheduleRepository,
        IProjectAttachmentRepository projectAttachmentRepository,
        IProjectPoliciesRepository projectPoliciesRepository,
        IProjectNoteQueryDomainService projectNoteQueryDomainService,
        ISubcontractorComparisonRepository subcontractorComparisonRepository,
        IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
        IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
        ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService,
        ICarbonProfileRepository carbonProfileRepository)
    : DomainService, IProjectInformationQueryDomainService
{
    /// <summary>
    /// Covers every project returned by the schedule query service, not just one, keyed by project
    /// id with HasPassword as the value.
    /// </summary>
    public IDictionary<Guid, bool> GetProjectPasswordRequirements()
    {
        return projectScheduleQueryDomainService.GetAllProjects().ToDictionaryWithCapacity(k => k.Id,
            v => v.HasPassword);
    }

    public ProjectInformationDto GetProjectInformation(Guid projectId)
    {
        var project = projectRepository.GetForRead(projectId);
        // The missing-project check happens before any other repository is read, so an unknown id
        // fails fast with ExpertEstimationException instead of failing later on a null project.
        if (project == null)
        {
            throw new ExpertEstimationException("Project does not exist.");
        }

        var resourcePropertiesDto = project.ToResourcePropertiesDto();
        var projectPolicies = projectPoliciesRepository.GetForRead(projectId);
        var projectNote = projectNoteQueryDomainService.GetProjectNote(projectId);
        // The note is fetched once here and only its presence is passed on to the feature totals,
        // so that method does not load the note a second time.
        var hasProjectNote = projectNote != null;
        // Protection is judged from the stored hash rather than a flag: a null or whitespace-only
        // PasswordHash means the project counts as unprotected.
        var isProtected = project.PasswordHash.IsNotNullOrWhiteSpace();
        var formattingDto = project.ToFormatPropertiesDto();

        // Policies are reduced to id and name pairs. FeatureUsageTotals is computed inline while
        // the DTO is built, and that computation loads the project from its repository again.
        return new ProjectInformationDto
        {
            ProjectName = project.Name,
            ProjectNameForReporting = project.ProjectNameForReporting,
            ProjectDescription = project.Description,
            Client = project.Client ,
            TenderNumber = project.TenderNumber,
            ProjectReferenceCode = project.ProjectReferenceCode,
            ProjectStatus = project.ProjectStatus,
            Created = project.Created,
            TaxName = project.SalesTaxName,
            TaxRate = project.SalesTaxRate,
            ProvisionalSumValuesAreInclusiveOfTax = project.ProvisionalSumValuesAreInclusiveOfTax,
            ProjectId = project.Id,
            FolderId = project.FolderId,
            IsProjectLocked = project.IsLocked,
            IsProtected = isProtected,
            AllowReadOnlyAccess = project.AllowReadOnlyAccess,
            FeatureUsageTotals = GetFeatureUsageTotalsDto(projectId, resourcePropertiesDto, hasProjectNote),
            ProjectPolicies = projectPolicies.Policies.Select( p=> new ProjectPolicyDto
                                                                   {
                                                                       PolicyDefinitionId = p.PolicyDefinitionId, PolicyName = p.PolicyName
                                                                   }).ToList(),
            ProjectNote = projectNote,
            ProjectFormattingProperties = formattingDto,
            CalculateUnfinishedTotals = project.CalculateUnfinishedTotals,
            OtherResourceTypeTitle = project.OtherResourceTypeTitle,
            EnforceUppercaseResourceNames = project.EnforceUppercaseResourceNames,
            CheckCostEstimatesAreReadOnly = project.WorkflowOptions.CheckCostEstimatesAreReadOnly,
            FinishedCostEstimatesAreReadOnly = project.WorkflowOptions.FinishedCostEstimtaesAreReadOnly
        };
    }

    /// <summary>
    /// Returns false, rather than throwing, when the item's CostEstimateId is not in the lookup; it
    /// returns true only when the estimate exists and has at least one question define.
    /// </summary>
    private bool DoesScheduleItemHaveQuestionDefines(ICostScheduleItem costScheduleItem, Dictionary<Guid, IUpdatableCostEstimate> estimatesById)
    {
        return estimatesById.ContainsKey(costScheduleItem.CostEstimateId) &&
               estimatesById[costScheduleItem.CostEstimateId].QuestionDefines.Defines.Any();
    }

    /// <summary>
    /// Same lookup rule as the question-define check, but it tests the estimate's ManagedDefines
    /// collection instead.
    /// </summary>
    private bool DoesScheduleItemHaveManagedDefines(ICostScheduleItem item, Dictionary<Guid, IUpdatableCostEstimate> estimatesById)
    {
        return estimatesById.ContainsKey(item.CostEstimateId) && 
               estimatesById[item.CostEstimateId].ManagedDefines.Defines.Any();
    }

    /// <summary>
    /// Derives the summary from the project's resource, direct-cost and overhead-cost schedules,
    /// its cost estimates and several other aggregates. Nearly every value is an "any items" test
    /// or a per-item dictionary of booleans; the sell-rate mode and the spread calculation type are
    /// copied through unchanged.
    /// </summary>
    private FeatureUsageTotalsDto GetFeatureUsageTotalsDto(Guid projectId, ProjectResourcePropertiesDto projectResourceProperties, bool hasProjectNote)
    {
        var existingResourceSchedule = resourceScheduleRepository.GetForRead(projectId);
        // Despite its name, this holds the resource schedule items rather than a boolean; the
        // three resource checks near the end of the method run over it.
        var hasResourceSchedule = existingResourceSchedule.ItemsById.Values;
        var existingDirectCostSchedule = directCostScheduleRepository.GetForRead(projectId);
        var directCostScheduleItems = existingDirectCostSchedule.ItemsById.Values;
        var overheadCostSchedule = overheadCostScheduleRepository.GetForRead(projectId);
        var overheadCostScheduleItems = overheadCostSchedule.ItemsById.Values;
        var project = projectRepository.GetForRead(projectId);

        // A single lookup filled first with direct-cost estimates and then with overhead-cost
        // estimates, so both schedules' items can be resolved through the same helper methods.
        var estimatesById = new Dictionary<Guid, IUpdatableCostEstimate>();
        estimatesById.AddRange(directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));
        estimatesById.AddRange(overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));

        // Each dictionary maps a schedule item id to whether its estimate has question defines,
        // with direct items added first and overhead items merged in after. For example, a direct
        // item whose estimate has two question defines maps to true, while an overhead item whose
        // estimate id is not in the lookup maps to false.
        var scheduleItemQuestionDefines = directCostScheduleItems.ToDictionaryWithCapacity(i => i.Id, i => DoesScheduleItemHaveQuestionDefines(i, estimatesById));
        scheduleItemQuestionDefines.AddRange(overheadCostScheduleItems.ToDictionaryWithCapacity(i => i.Id, i => DoesScheduleItemHaveQuestionDefines(i, estimatesById)));

        // Built the same way as the question-define map, with direct items first and overhead
        // items merged in, but using the managed-define check.
        var scheduleItemManagedDefines = directCostScheduleItems.ToDictionaryWithCapacity(k => k.Id, v =>DoesScheduleItemHaveManagedDefines(v, estimatesById));
        scheduleItemManagedDefines.AddRange(overheadCostScheduleItems.ToDictionaryWithCapacity(k => k.Id, v => DoesScheduleItemHaveManagedDefines(v, estimatesById)));

        var isEscalationEnabled = cashFlowScenarioQueryDomainService.IsEscalationEnabled(projectId);
        var carbonProfiles = carbonProfileRepository.GetForRead(projectId);

        // HasMatrices and HasMetrics are both read from the matrices repository's items.
        // HasSpreadAllocations is true if any item in either schedule has a
        // TotalPercentageAllocated that is neither null nor zero. The group-resource map includes
        // only IGroupResource items and is keyed by resource id. HasCarbonProfiles tests the Count
        // property rather than calling Any.
        return new FeatureUsageTotalsDto
        {
            HasMatrices = matricesRepository.GetForRead(projectId).ItemsById.Values.Any(),
            HasSpreadGroups = spreadGroupsRepository.GetForRead(projectId).Items.Any(),
            ResourceSellRateMode = projectResourceProperties.CalculateResourceSellRateType,
            HasCodeSets = codeSetRepository.GetForRead(projectId).Items.Any(), 
            HasTakeOffSets =  takeOffSetRepository.GetForRead(projectId).Items.Any(),
            HasSpreadsheets =  projectAttachmentRepository.GetForRead(projectId).Items.Any(),
            HasResourceCalculationTemplates = resourceCalculationTemplatesRepository.GetForRead(projectId).Items.Any(),
            HasDirectScheduleParentChild = directCostScheduleItems.Any(IsChildItem),
            HasOverheadScheduleParentChild = overheadCostScheduleItems.Any(IsChildItem),
            HasSpreadAllocations = overheadCostScheduleItems.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero()) || directCostScheduleItems.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero()),
            HasCashFlowScenarios = cashFlowScenariosRepository.GetForRead(projectId).Scenarios.Any(),
            HasMetrics = matricesRepository.GetForRead(projectId).ItemsById.Values.Any(),
            HasQuotationComparisons = quotationComparisonRepository.GetForRead(projectId).Comparisons.Any(),
            SpreadCalculationType = project.SpreadCalculatorSettings.SpreadCalculationType,
            HasResourceCalculationTemplatesUsed = hasResourceSchedule.Any(i => i is IBaseResource br && br.ResourceTemplateId.HasValue),
            HasResourceUnitsPerUnit = hasResourceSchedule.Any(i => i is IBaseResource br && br.UnitsPerUnit.Any()),
            ScheduleItemQuestionDefines = scheduleItemQuestionDefines,
            ScheduleItemManagedDefines = scheduleItemManagedDefines,
            GroupResourceQuestionDefinesByResourceId = hasResourceSchedule.Where(i => i is IGroupResource).ToDictionaryWithCapacity(k=>k.Id, v=> (v as IGroupResource).CostEstimate.QuestionDefines.Defines.Any()),
            IsEscalationEnabled = isEscalationEnabled,
            HasSubcontractorComparisons = subcontractorComparisonRepository.GetForRead(projectId).Comparisons.Any(),
            HasProjectNote = hasProjectNote,
            HasCarbonProfiles = carbonProfiles.ItemsById.Count > 0
        };
    }

    /// <summary>
    /// A schedule counts as having parent-child structure as soon as any one of its items is not a
    /// root, since callers pass this method to Any.
    /// </summary>
    private bool IsChildItem(ICostScheduleItem item)
    {
        return !item.IsRoot;
    }
}

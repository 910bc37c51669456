/*
 * Converts project resources and resource folders into DTOs, optionally enriched with calculation,
 * escalation and policy validation results. ToDtosWithResults loads the project's policy and
 * escalation results and a ResourceDtoContext from GetContext. It then passes each resource
 * through a dynamic call so that the runtime chooses the base-resource or group-resource overload.
 * Those overloads share GenerateBaseResourceDto or GenerateGroupResourceDto for the plain fields,
 * and the result-aware ones add calculation and use-in-project data taken from the shared context.
 * Every repository read passes the caller's doNotCache flag on to GetForRead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ResourceDtoDomainService : DomainService, IResourceDtoDomainService
    {
        /// <summary>
        /// Read in GetContext to supply the project's schedule calculation results, which
        /// ToDtosWithResults then looks up by resource Id.
        /// </summary>
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationRespository;
        private readonly IUseInProjectDtoDomainService _resourceUseInProjectDtoDomainService;
        private readonly IGroupResourceLineSummaryDtoDomainService _groupResourceLineSummaryDtoDomainService;
        private readonly IResourceUnitPerUnitDtoDomainService _resourceUnitPerUnitDtoDomainService;
        private readonly IProjectRepository _projectRepository;
        private readonly IResourceSchedulePolicyValidationResultsRepository _resourceSchedulePolicyValidationResultsRepository;
        private readonly IEscalationActivityResultsRepository _escalationActivityResultsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        public ResourceDtoDomainService(
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationRespository,
            IUseInProjectDtoDomainService resourceUseInProjectDtoDomainService,
            IGroupResourceLineSummaryDtoDomainService groupResourceLineSummaryDtoDomainService,
            IResourceUnitPerUnitDtoDomainService resourceUnitPerUnitDtoDomainService,
            IProjectRepository projectRepository,
            IResourceSchedulePolicyValidationResultsRepository resourceSchedulePolicyValidationResultsRepository,
            IEscalationActivityResultsRepository escalationActivityResultsRepository,
            IEstimatedCostsRepository estimatedCostsRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository
            )
        {
            _resourceScheduleCalculationRespository = resourceScheduleCalculationRespository;
            _resourceUseInProjectDtoDomainService = resourceUseInProjectDtoDomainService;
            _groupResourceLineSummaryDtoDomainService = groupResourceLineSummaryDtoDomainService;
            _resourceUnitPerUnitDtoDomainService = resourceUnitPerUnitDtoDomainService;
            _projectRepository = projectRepository;
            _resourceSchedulePolicyValidationResultsRepository = resourceSchedulePolicyValidationResultsRepository;
            _escalationActivityResultsRepository = escalationActivityResultsRepository;
            _estimatedCostsRepository = estimatedCostsRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        /// <summary>
        /// Returns one DTO per input resource, in input order. A resource with no calculation
        /// result still gets a DTO, but its ResourceResult is null.
        /// </summary>
        public ResourceDto[] ToDtosWithResults(IEnumerable<IResource> resources, Guid projectId, bool doNotCache = false)
        {
            //Get the resource policy results
            var resourcePolicyResults = _resourceSchedulePolicyValidationResultsRepository.GetForRead(projectId, doNotCache);
            // May be null, hence the null-conditional access below. Without escalation results,
            // resourceDaysValues stays the empty dictionary and every resource's escalation total
            // is zero.
            var escalationResults = _escalationActivityResultsRepository.GetForRead(projectId, doNotCache);

            // Built once per call and reused for every resource, so the project, estimated costs
            // and calculation results are each read once per batch rather than once per resource.
            var context = GetContext(projectId, doNotCache);
            var summarisedEscalationResults = escalationResults?.SummarisedResourceEscalationValues;

            var resourceCalculationResultsById = context.ResourceScheduleCalculationResults.ItemsById;
            return resources
                .Select(r =>
                {
                    // When the Id has no entry, this gives null, which later leaves ResourceResult
                    // null and passes a null calculated rate to the use-in-project service.
                    var calculationResult = resourceCalculationResultsById.GetValueOrDefault(r.Id);

                    // TryGetValue writes null here when the Id is missing, so this empty
                    // dictionary survives only when there are no summarised escalation values.
                    // That is why the next step checks for null.
                    Dictionary<DateTime, decimal> resourceDaysValues = new Dictionary<DateTime, decimal>();

                    summarisedEscalationResults?.ResourceValuesPerDatePerId.TryGetValue(r.Id, out resourceDaysValues);

                    // Totals escalation across all dates; for example, values of 10 and 5.5 on two
                    // dates give 15.5.
                    decimal resourceValueTotal = resourceDaysValues != null ? resourceDaysValues.Values.Sum() : decimal.Zero;

                    // Because the resource is cast to dynamic, the overload is bound at runtime
                    // from the resource's actual type, so group resources reach the group overload
                    // and others the base overload. ProjectName is set here because the
                    // result-taking overloads leave it unset.
                    var dto = (ResourceDto)ToDto(projectId, (dynamic)r, calculationResult, context, resourceValueTotal, doNotCache);
                    dto.ProjectName = context.Project.Name;

                    // Linear search per resource. A resource without a matching validation entry
                    // keeps the DTO's default PolicyValidationMessages.
                    var resourcePolicyResult = resourcePolicyResults.ResourceValidationResults.FirstOrDefault(pr => pr.Id == r.Id);
                    if (resourcePolicyResult != null)
                    {
                        dto.PolicyValidationMessages = resourcePolicyResult.PolicyValidationMessages.ToList();
                    }
                    return dto;
                })
                .ToArray();
        }

        /// <summary>
        /// Single-resource variant for a caller that already holds a calculation result and
        /// escalation value. It does no escalation summing and adds no policy messages.
        /// </summary>
        public ResourceDto ToDto(Guid projectId, IResource resource, IResourceCalculationResult calculationResult, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false)
        {
            // The dynamic call returns a dynamic value, so the cast restores the static
            // ResourceDto type.
            var resourceDto = (ResourceDto)ToDto(projectId, (dynamic)resource, calculationResult, context, escalationValue);
            resourceDto.ProjectName = context.Project.Name;
            return resourceDto;
        }

        /// <summary>
        /// Same runtime dispatch, but to the overloads without a calculation result, so the DTO has
        /// no ResourceResult or ResourceUseInProject.
        /// </summary>
        public ResourceDto ToDto(Guid projectId, IResource resource, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false) =>
            (ResourceDto)ToDto(projectId, (dynamic)resource, context, escalationValue, doNotCache);

        /// <summary>
        /// Maps each folder independently with no repository access; the output keeps the input
        /// order.
        /// </summary>
        public FolderDto[] ToDtos(Guid projectId, IEnumerable<IResourceFolder> folders) =>
            folders.Select(f => ToDto(projectId, f)).ToArray();

        /// <summary>
        /// A straight field copy, plus the caller's projectId, which the folder itself does not
        /// supply here.
        /// </summary>
        public FolderDto ToDto(Guid projectId, IResourceFolder folder) =>
            new FolderDto
            {
                Id = folder.Id,
                ParentId = folder.ParentId,
                Name = folder.Name,
                DirectMarginPercentage = folder.DirectMarginPercentage,
                OverheadMarginPercentage = folder.OverheadMarginPercentage,
                DirectEscalationMarginPercentage = folder.DirectEscalationMarginPercentage,
                OverheadEscalationMarginPercentage = folder.OverheadEscalationMarginPercentage,
                ProjectId = projectId
            };

        /// <summary>
        /// Reads three per-project aggregates and bundles them. ToDtosWithResults uses the schedule
        /// results for lookup by Id, and the result-aware overloads pass the estimated costs and
        /// results to the use-in-project service.
        /// </summary>
        public ResourceDtoContext GetContext(Guid projectId, bool doNotCache = false)
        {
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId, doNotCache);
            var project = _projectRepository.GetForRead(projectId, doNotCache);
            var resourceScheduleCalculationRespository = _resourceScheduleCalculationRespository.GetForRead(projectId, doNotCache);

            return new ResourceDtoContext(
                project,
                estimatedCosts,
                resourceScheduleCalculationRespository
                );
        }

        /// <summary>
        /// Base-resource overload without results; it sets only the plain fields, ProjectId and
        /// ProjectName.
        /// </summary>
        public ResourceDto ToDto(Guid projectId, IBaseResource baseResource, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false)
        {
            var resourceDto = GenerateBaseResourceDto(baseResource);
            resourceDto.ProjectId = projectId;
            resourceDto.ProjectName = context.Project.Name;
            return resourceDto;
        }

        /// <summary>
        /// Shared by both base-resource overloads. HasUnit is false when Unit is null, empty or
        /// only whitespace, for example "  ". BaseQuantity is always null for a base resource,
        /// whereas group resources take it from the group.
        /// </summary>
        private ResourceDto GenerateBaseResourceDto(IBaseResource baseResource)
        {

            return new ResourceDto
            {
                //IResource
                Id = baseResource.Id,
                ResourceFolderId = baseResource.FolderId,
                Name = baseResource.Name,
                Description = baseResource.Description,
                Code = baseResource.Code,
                Unit = baseResource.Unit,
                HasUnit = !string.IsNullOrWhiteSpace(baseResource.Unit),
                TaxImpost = baseResource.TaxImpost,
                BaseRate = baseResource.BaseRate,
                SellRate = baseResource.SellRate,
                RateAdjustment = baseResource.RateAdjustment,
                ResourceType = baseResource.ResourceType,
                State = baseResource.State,

                Supplier = baseResource.Supplier,
                UnitsPerDay = baseResource.UnitsPerDay,
                AppliedFactor = baseResource.AppliedFactor,
                BaseQuantity = null,
                QuotaComparisonId = baseResource.QuoteComparisonId,
                IsQuotedRate = baseResource.IsQuotedRate,
                CurrencyCode = baseResource.CurrencyCode,
                UnitsPerUnit = _resourceUnitPerUnitDtoDomainService.ToDtos(baseResource.UnitsPerUnit).ToList(),
                ResourceTemplateId = baseResource.ResourceTemplateId,
                AutomaticFormula = baseResource.AutomaticFormula,
                BaseRateExcelCellIdentifier = baseResource.BaseRateExcelCellIdentifier,
                SellRateExcelCellIdentifier = baseResource.SellRateExcelCellIdentifier,
                ProjectSource = baseResource.ProjectSource,
                UserColumnValues = baseResource.UserColumnValues,
                CarbonProfileAllocations = CarbonProfileAllocationDto.Create(baseResource.CarbonProfileAllocations)
            };
        }



        /// <summary>
        /// Reached through dynamic dispatch from ToDtosWithResults and the result-taking public
        /// ToDto. It leaves ProjectName to those callers.
        /// </summary>
        protected ResourceDto ToDto(Guid projectId, IBaseResource baseResource, IResourceCalculationResult calculationResult, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false)
        {
            var resourceDto = GenerateBaseResourceDto(baseResource);
            resourceDto.ProjectId = projectId;

            // A null result yields a null ResourceResult rather than an empty result object.
            resourceDto.ResourceResult = calculationResult == null ? null
                : BaseResourceResultDto.ForBaseResource(calculationResult);

            // The calculated rate is null when there is no result. The escalation value and the
            // context's full results-by-Id map are forwarded, so the use-in-project figures come
            // from the same results as the rest of the batch.
            resourceDto.ResourceUseInProject = _resourceUseInProjectDtoDomainService.ToDto(projectId, baseResource.Id, calculationResult?.CalculatedRate, context.EstimatedCosts, context.ResourceCalculationResultsById, escalationValue, doNotCache);
            return resourceDto;

        }

        /// <summary>
        /// Group-resource overload without results; it mirrors the base version but uses the group
        /// field mapping.
        /// </summary>
        public ResourceDto ToDto(Guid projectId, IGroupResource groupResource, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false)
        {
            var resourceDto = GenerateGroupResourceDto(groupResource);
            resourceDto.ProjectId = projectId;
            resourceDto.ProjectName = context.Project.Name;
            return resourceDto;
        }

        /// <summary>
        /// Marks the DTO as a group and fills group-only fields such as child resource Ids, prorata
        /// eligibility, duration and BaseQuantity. UnitsPerDay is always null here, and the rate,
        /// supplier and carbon fields set for base resources are not mapped.
        /// </summary>
        private ResourceDto GenerateGroupResourceDto(IGroupResource groupResource)
        {

            return new ResourceDto
            {
                //IResource
                Id = groupResource.Id,
                Name = groupResource.Name,
                Description = groupResource.Description,
                Code = groupResource.Code,
                Unit = groupResource.Unit,
                HasUnit = !string.IsNullOrWhiteSpace(groupResource.Unit),
                ResourceType = groupResource.ResourceType,
                ResourceFolderId = groupResource.FolderId,
                State = groupResource.State,

                BaseQuantity = groupResource.BaseQuantity,
                IsGroupResource = true,
                IsEligibleForProrata = groupResource.GetIsEligibleForProrata(),
                UnitsPerDay = null,
                ChildResourceIds = groupResource.GetChildResourceIds(),
                AutomaticFormula = groupResource.AutomaticFormula,

                DurationType = groupResource.DurationType,
                Duration = groupResource.Duration,
                ProjectSource = groupResource.ProjectSource,
                UserColumnValues = groupResource.UserColumnValues
            };
        }



        /// <summary>
        /// Group counterpart of the result-taking base overload, reached the same way through
        /// dynamic dispatch.
        /// </summary>
        protected ResourceDto ToDto(Guid projectId, IGroupResource groupResource, IResourceCalculationResult calculationResult, ResourceDtoContext context, decimal? escalationValue = 0, bool doNotCache = false)
        {
            var resourceDto = GenerateGroupResourceDto(groupResource);
            resourceDto.ProjectId = projectId;

            // Uses the group-specific result builder so that the result also carries the group's
            // line summaries.
            resourceDto.ResourceResult = calculationResult == null ? null : CreateGroupResourceResultDto(groupResource, calculationResult);

            // Unlike the base overload, this passes a literal 0 as the escalation value to the
            // use-in-project service rather than the escalationValue parameter.
            resourceDto.ResourceUseInProject = _resourceUseInProjectDtoDomainService.ToDto(projectId, groupResource.Id, calculationResult?.CalculatedRate, context.EstimatedCosts, context.ResourceCalculationResultsById, 0, doNotCache);

            return resourceDto;
        }



        /// <summary>
        /// Only called with a non-null result. It builds the per-line summaries from the group and
        /// its result first, then wraps them with the result into a single ResourceResultDto.
        /// </summary>
        private ResourceResultDto CreateGroupResourceResultDto(IGroupResource groupResource, IResourceCalculationResult calculationResult)
        {
            var groupResourceCalculationLines = _groupResourceLineSummaryDtoDomainService.ToDtos(groupResource, calculationResult).ToList();

            var resourceResultDto = ResourceResultDto.ForGroupResource(calculationResult, groupResourceCalculationLines);

            return resourceResultDto;
        }
    }
}

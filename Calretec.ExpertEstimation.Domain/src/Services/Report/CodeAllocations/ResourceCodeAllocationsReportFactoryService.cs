/*
 * Builds the resource code-allocations report for a project, with one line per resource. Execute
 * loads the resources and their category folders, then resolves the requested code set. It then
 * has the resource report DTO service compute each resource's figures from the resource
 * calculation results and a usage total. Each DTO becomes a line whose TypeCategory is the
 * resource's folder path, and lines are sorted by that path and then by name. Load failures throw
 * ExpertEstimationException, and an unresolvable code set yields an empty report that still lists
 * the code sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    public sealed class ResourceCodeAllocationsReportFactoryService :
    CodeAllocationsReportFactoryServiceBase,
    IResourceCodeAllocationsReportFactoryService
    {
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IResourceReportDtoDomainService _resourceReportDtoDomainService;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        /// <summary>
        /// The resource schedule repository goes to the base class and is also kept here, because
        /// TryGetResources needs its category folders as well as the resources.
        /// </summary>
        public ResourceCodeAllocationsReportFactoryService(
            IProjectMessagesQueryDomainService projectMessageQueryService,
            ICodeSetRepository codeSetRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IResourceReportDtoDomainService resourceReportDtoDomainService,
            IResourceDtoDomainService resourceDtoDomainService
            )
        : base(projectMessageQueryService, codeSetRepository, resourceScheduleRepository)
        {
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _resourceReportDtoDomainService = resourceReportDtoDomainService;
            _resourceDtoDomainService = resourceDtoDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public ResourceCodeAllocationsReportDto Execute(
            Guid projectId,
            Guid? codeSetId,
            FormattingDto formattingSettings)
        {
            if (!TryGetResources(projectId, out var resources, out var categoryFolders))
            {
                throw new ExpertEstimationException($"Cannot load Resources for project ({projectId})");
            }

            if (!TryGetCodeSets(projectId, out var codeSets))
            {
                throw new ExpertEstimationException($"Cannot load Code Sets for project ({projectId})");
            }

            var codeSetsDto = GetCodeSetsDto(codeSets);

            // The empty report echoes the requested codeSetId, which may be null.
            if (!TryGetCodeSet(codeSets, codeSetId, out var codeSet))
            {
                return new ResourceCodeAllocationsReportDto(
                    GetProjectMessages(projectId),
                    tenderNumber: null,
                    codeSetId,
                    lines: Enumerable.Empty<ResourceCodeAllocationsReportLineDto>(),
                    codeSets: codeSetsDto);
            }

            // Passes the requested codeSetId, not codeSet.Id, to the DTO service.
            if (!TryGetResourceReportDtos(projectId, formattingSettings, resources, codeSetId, out var resourceReportDtos))
            {
                throw new ExpertEstimationException($"Cannot load Resource Report Dtos for project ({projectId})");
            }

            var allFolders = _resourceDtoDomainService.ToDtos(projectId, categoryFolders);
            // Turns the folder DTOs into an id-to-path lookup. Resources whose folder is not in it
            // fall back to their type name in ToDto.
            var folderPathMapping = CreateFolderLookup(allFolders);

            // The sort groups lines by folder path or type name, then by resource name. For
            // example, "Labour\Skilled" lines come after "Labour" lines, because ordinal-style
            // string order puts the shorter prefix first.
            var lineDtos = resourceReportDtos
                .Aggregate(new List<ResourceCodeAllocationsReportLineDto>(), (collection, resource) =>
                {
                    collection.Add(ToDto(resource, folderPathMapping));
                    return collection;
                })
                .OrderBy(item => item.TypeCategory)
                .ThenBy(item => item.Name)
                .ToArray();

            return new ResourceCodeAllocationsReportDto(
                GetProjectMessages(projectId),
                tenderNumber: null,
                codeSet.Id,
                lineDtos,
                codeSetsDto);
        }

        /// <summary>
        /// The usage calculator is fed only results that are IBaseResourceCalculationResult; OfType
        /// drops the rest. The full result collection still goes to CreateDtos. This returns false
        /// only when CreateDtos returns null.
        /// </summary>
        private bool TryGetResourceReportDtos(
            Guid projectId,
            FormattingDto formattingSettings,
            IReadOnlyCollection<IUpdatableResource> resources,
            Guid? codeSetId,
            out IReadOnlyCollection<ResourceForReportDto> resourceReportDtos)
        {
            var calculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
            var resourceUsageTotal = new ResourceUsageCalculator(calculationResults.ItemsById.Values.OfType<IBaseResourceCalculationResult>());

            resourceReportDtos = _resourceReportDtoDomainService.CreateDtos(projectId, resources, calculationResults.ItemsById.Values, resourceUsageTotal, formattingSettings, codeSetId);
            return resourceReportDtos != null;
        }

        /// <summary>
        /// When the resource's FolderId is missing from the lookup, TypeCategory becomes the
        /// ResourceType enum name, so every line has a category to sort on.
        /// </summary>
        private ResourceCodeAllocationsReportLineDto ToDto(ResourceForReportDto resource, IDictionary<Guid, string> folderLookup)
        {
            folderLookup.TryGetValue(resource.FolderId, out var path);

            return new ResourceCodeAllocationsReportLineDto()
            {
                Id = resource.ResourceId,
                Name = resource.ResourceName,
                Description = resource.Description,
                ResourceType = resource.ResourceType,
                TypeCategory = path ?? resource.ResourceType.ToString(),
                BaseRate = resource.BaseRate,
                CalculatedRate = resource.CalculatedRate,
                UseInProject = resource.UseInProject,
                ValueInProject = resource.ValueInProject,
                Unit = resource.Unit,
                CodeAllocation = resource.CodeAllocation,
            };
        }

        /// <summary>
        /// Succeeds only when both the resources and the category folders could be read. Both are
        /// copied into arrays.
        /// </summary>
        private bool TryGetResources(Guid projectId, out IReadOnlyCollection<IUpdatableResource> resources, out IReadOnlyCollection<IUpdatableResourceFolder> categoryFolders)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);

            resources = resourceSchedule?.ItemsById.Values.ToArray();
            categoryFolders = resourceSchedule?.CategoryFolders.ToArray();

            return resources is not null
                && categoryFolders is not null;
        }

        /// <summary>
        /// Builds full folder paths depth-first, starting from the folders whose ParentId is
        /// Guid.Empty and joining names with a backslash. A root "Labour" containing "Skilled" maps
        /// to "Labour" and "Labour\Skilled". Folders whose parent chain never reaches a root are
        /// left out. A folder id seen twice makes Dictionary.Add throw.
        /// </summary>
        private IDictionary<Guid, string> CreateFolderLookup(FolderDto[] allFolders)
        {
            var folderMapping = new Dictionary<Guid, string>();
            
            CreateFolderLookup(string.Empty, Guid.Empty);

            return folderMapping;

            void CreateFolderLookup(string currentFolderPath, Guid folderId)
            {
                // Each call rescans the whole folder array for children, so the work grows with
                // the folder count times the number of folders visited.
                foreach (var folder in allFolders.Where(folder => folder.ParentId == folderId).ToArray())
                {
                    var folderPath = currentFolderPath + folder.Name;
                    folderMapping.Add(folder.Id, folderPath);

                    // The trailing backslash is added here, so root paths carry no leading
                    // separator.
                    CreateFolderLookup($"{folderPath}\\", folder.Id);
                }
            }
        }
    }
}

/*
 * Adds resources to a project's resource schedule, either built from a DTO or cloned from an
 * existing resource. Both public methods load the schedule for write with the shared unit of work
 * and pick a target folder through GenerateResourceFolders. Each then adds the resource to the
 * schedule and raises a ResourcesCreated fact that carries the caller's lock scope. AddResource
 * maps its response DTO field by field from the new resource, while CloneResource hands that
 * conversion to the DTO domain service.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Helpers.Resource;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;

using Calretec.ExpertEstimation.Enums;

using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Resources;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

using Calretec.ExpertEstimation.WebServices.Resource;

using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class BaseResourceCreationDomainService : DomainServiceThatWritesAggregates, IBaseResourceCreationDomainService
    {
        private readonly Repositories.IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceCreationDomainService _resourceCreationDomainService;
        private readonly IResourceDtoDomainService _dtoDomainService;
        private readonly IProjectSourceQueryDomainService _projectSourceQueryDomainService;
        private readonly IProjectRepository _projectRepository;

        public BaseResourceCreationDomainService(IUnitOfWork unitOfWork,
            Repositories.IResourceScheduleRepository resourceScheduleRepository,
            IResourceCreationDomainService resourceCreationDomainService,
            IResourceDtoDomainService dtoDomainService,
            IProjectSourceQueryDomainService projectSourceQueryDomainService,
            IProjectRepository projectRepository) : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceCreationDomainService = resourceCreationDomainService;
            _dtoDomainService = dtoDomainService;
            _projectSourceQueryDomainService = projectSourceQueryDomainService;
            _projectRepository = projectRepository;
        }

        public AddResourceWithDtoResponse AddResource(Guid projectId, ResourceDto resourceDto, Guid? lockScope)
        {
            // The project is only read here: it supplies the uppercase-name rule and the resource
            // user column definitions used further down.
            var project = _projectRepository.GetForRead(projectId);

            // The name is checked before the schedule is loaded for write, so a nameless request
            // fails without touching the schedule.
            if (resourceDto.Name.IsNullOrEmpty())
            {
                throw new ExpertEstimationException("A Resource Name is required to create a new Resource.");
            }

            // The name is compared with its own ToUpper form, so "Steel" is rejected when the rule
            // is on but "STEEL" passes. Names with no letters, such as "123", always pass.
            if (project.EnforceUppercaseResourceNames && (resourceDto.Name.ToUpper() != resourceDto.Name))
            {
                throw new ExpertEstimationException($"A Resource with the name {resourceDto.Name} cannot be created as upper case Resource names are enforced in this project.");
            }

            var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // This can throw when the resource type has no category folder, and it may create
            // folders from the DTO's folder path.
            var folderId = GenerateResourceFolders(projectId, resourceDto, resourceSchedule);

            var projectSource = _projectSourceQueryDomainService.GetProjectSource(projectId);

            // Each resource user column defined on the project starts with an empty value, keyed
            // by the column's Id.
            var columnDictionary = project.ProjectUserColumns.ResourceUserColumns.ToDictionaryWithCapacity(k => k.Id, _ => string.Empty);

            // Units per day are 1; missing BaseRate and TaxImpost default to 0 and a missing
            // AppliedFactor to 1.0.
            var newResource = resourceSchedule.AddBaseResource(resourceDto.Name, resourceDto.ResourceType, folderId, resourceDto.Description,
                resourceDto.Code, resourceDto.Unit, resourceDto.State, resourceDto.BaseRate ?? 0, null, resourceDto.RateAdjustment, resourceDto.TaxImpost ?? 0, resourceDto.AppliedFactor ?? 1.0M,
                resourceDto.Supplier, null, null, null, null, projectSource, columnDictionary, Array.Empty<ICarbonProfileAllocation>(), currencyCode: resourceDto.CurrencyCode);

            // The fact is raised only after the resource has been added, so it carries the new
            // resource's Id.
            DomainFacts.Raise(new ResourcesCreated(projectId, new IResource[] { newResource }, lockScope));

            //return the newly converted resource
            var newResourceDto = new ResourceDto
            {
                Id = newResource.Id,
                ProjectId = projectId,
                ProjectName = newResource.ProjectSource.ProjectName,
                Name = newResource.Name,
                ResourceType = newResource.ResourceType,
                ResourceFolderId = newResource.FolderId,
                Description = newResource.Description,
                Unit = newResource.Unit,
                CurrencyCode = newResource.CurrencyCode,
                ProjectSource = newResource.ProjectSource,
                RateAdjustment = newResource.RateAdjustment,
                TaxImpost = newResource.TaxImpost,
                AppliedFactor = newResource.AppliedFactor,
                UserColumnValues = newResource.UserColumnValues,
                CarbonProfileAllocations = CarbonProfileAllocationDto.Create(newResource.CarbonProfileAllocations)
            };

            return new AddResourceWithDtoResponse { NewResource = newResourceDto };
        }

        /// <summary>
        /// Returns the DTO's ResourceFolderId unchanged when it matches a category folder in the
        /// schedule. Otherwise a category folder named after the resource type must exist, and the
        /// folder path is resolved next, falling back to the type's base folder. SingleOrDefault
        /// throws if two folders share the requested Id.
        /// </summary>
        private Guid GenerateResourceFolders(Guid projectId, ResourceDto resourceDto, ResourceSchedule resourceSchedule)
        {
            var existingFolder = resourceSchedule.CategoryFolders.SingleOrDefault(f => f.Id == resourceDto.ResourceFolderId);
            var folderId = resourceDto.ResourceFolderId;

            if (existingFolder == null)
            {
                // The folder is matched by the enum's name, so ResourceType.Group needs a folder
                // named "Group". This folder's Id is not used afterwards; it only has to exist.
                var existingCategoryFolder = resourceSchedule.CategoryFolders.FirstOrDefault(f => f.Name == resourceDto.ResourceType.ToString());
                if (existingCategoryFolder == null)
                {
                    throw new ExpertEstimationException("A Resource Type Category for this Resource could not be found.");
                }

                var resourceFolderId = ResourceFolderHelper.GetOrCreateFolderId(projectId, resourceSchedule, resourceDto.ResourceFolderPath);

                // A null from the helper means the path gave no folder, so the resource goes into
                // the base folder for its type.
                folderId = resourceFolderId ?? resourceSchedule.GetBaseFolderId(resourceDto.ResourceType);
            }

            return folderId;
        }

        /// <summary>
        /// Name, type, rates, codes, supplier, formula and Excel cell identifiers come from the
        /// DTO, while the other values are taken from the source resource. The clone always gets a
        /// fresh Guid. Both branches use the folder resolved from the DTO, not the source
        /// resource's folder.
        /// </summary>
        public CloneResourceWithDtoResponse CloneResource(Guid projectId, Guid sourceResourceId, ResourceDto dto, Guid? lockScope)
        {
            //retrieve the resource
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // A source Id that is not in this project's schedule ends the call with
            // ResourceNotFoundException, before any folder is resolved or created.
            if (!resourceSchedule.ItemsById.TryGetValue(sourceResourceId, out var sourceResource))
            {
                throw new ResourceNotFoundException(sourceResourceId);
            }

            var projectSource = _projectSourceQueryDomainService.GetProjectSource(projectId);
            var resourceFolderId = GenerateResourceFolders(projectId, dto, resourceSchedule);

            IUpdatableBaseResource newResource;

            if (sourceResource.ResourceType != ResourceType.Group)
            {
                // Every non-group item is assumed to implement IUpdatableBaseResource; any other
                // item type makes this cast throw.
                var sourceBaseResource = (IUpdatableBaseResource)sourceResource;

                // Sell rate, units per day, template Id, user column values and carbon allocations
                // are copied from the source. Each units-per-unit entry is rebuilt with a new
                // Guid, so the clone shares no entry Ids with the source.
                newResource = resourceSchedule.AddBaseResource(Guid.NewGuid(), dto.Name, dto.ResourceType, resourceFolderId, 
                    dto.Description, dto.Code, dto.Unit, dto.State, dto.BaseRate ?? 0, sourceBaseResource.SellRate, dto.RateAdjustment, dto.TaxImpost ?? 0, dto.AppliedFactor ?? 1.0M,
                    dto.Supplier,sourceBaseResource.UnitsPerUnit.Select(i => new ResourceUnitPerUnit(Guid.NewGuid(), i.Unit, i.UnitMultiplier, i.Comment)).ToArray(), dto.AutomaticFormula,
                    dto.BaseRateExcelCellIdentifier, dto.SellRateExcelCellIdentifier, projectSource, sourceBaseResource.UserColumnValues, sourceBaseResource.CarbonProfileAllocations,
                    sourceBaseResource.UnitsPerDay, dto.CurrencyCode, sourceBaseResource.ResourceTemplateId);
            }
            else
            {
                // For a group, rate adjustment and tax impost are 0, the applied factor and units
                // per day are 1, and there are no units per unit, carbon allocations or template.
                // Only the source's user column values are carried over.
                newResource = resourceSchedule.AddBaseResource(Guid.NewGuid(), dto.Name, dto.ResourceType, resourceFolderId,
                    dto.Description, dto.Code, dto.Unit, dto.State, dto.BaseRate ?? 0, null, 0, 0, 1.0M,
                    dto.Supplier,null, dto.AutomaticFormula,
                    dto.BaseRateExcelCellIdentifier, dto.SellRateExcelCellIdentifier, projectSource, sourceResource.UserColumnValues,
                    Array.Empty<ICarbonProfileAllocation>(), 1M, dto.CurrencyCode, null);
            }

            DomainFacts.Raise(new ResourcesCreated(projectId, new IResource[] { newResource }, lockScope));

            var context = _dtoDomainService.GetContext(projectId);
            // The conversion uses the context fetched for this project on the line above.
            var newResourceDto = _dtoDomainService.ToDto(projectId, newResource, context, 0M);
            return new CloneResourceWithDtoResponse { NewResource = newResourceDto };
        }
    }
}

/*
 * Creates group resources in a project's resource schedule, either new with an empty rate estimate
 * in a given default mode, or as a copy of an existing group resource's estimate. Both public
 * methods load the schedule for write with the service's unit of work and resolve the target
 * folder through GenerateResourceFolders. Each then adds the group resource to the schedule and
 * raises a ResourcesCreated fact carrying the caller's lock scope before returning a response DTO.
 * AddResource checks the name against project rules first; CloneResource rebuilds the source's
 * lines and defines under new line ids.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Helpers.Resource;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class GroupResourceCreationDomainService : DomainServiceThatWritesAggregates, IGroupResourceCreationDomainService
    {
        /// <summary>
        /// Source of the schedule aggregate; the schedule is fetched for write with the unit of
        /// work passed to the base class.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        /// <summary>
        /// Builds the full DTO that CloneResource returns; AddResource builds its DTO by hand
        /// instead.
        /// </summary>
        private readonly IResourceDtoDomainService _dtoDomainService;
        private readonly Domain.Repositories.IProjectRepository _projectRepository;

        public GroupResourceCreationDomainService(
            IUnitOfWork unitOfWork,
            IResourceScheduleRepository resourceScheduleRepository,
            IResourceDtoDomainService dtoDomainService,
            Domain.Repositories.IProjectRepository projectRepository)
            : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _dtoDomainService = dtoDomainService;
            _projectRepository = projectRepository;
        }

        /// <summary>
        /// Rejects a null or empty name, and when the project enforces uppercase names rejects any
        /// name that changes under ToUpper: "Concrete" becomes "CONCRETE", which differs, so it
        /// throws, while "CONCRETE" passes. These checks run before the schedule is loaded for
        /// write.
        /// </summary>
        public AddResourceWithDtoResponse AddResource(Guid projectId, ResourceDto resourceDto, CostEstimateCalculationMode defaultEstimateMode, Guid? lockScope)
        {
            var project = _projectRepository.GetForRead(projectId);
            if (resourceDto.Name.IsNullOrEmpty())
                throw new ExpertEstimationException("A Resource Name is required to create a new Resource.");

            if (project.EnforceUppercaseResourceNames && resourceDto.Name.ToUpper() != resourceDto.Name)
                throw new ExpertEstimationException($"A Resource with the name {resourceDto.Name} cannot be created as upper case Resource names are enforced in this project.");

            var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var folderId = GenerateResourceFolders(projectId, resourceDto, resourceSchedule);

            var projectSource = new ProjectSource(projectId, project.Name);

            // Every resource user column starts blank, keyed by column id: two columns give two
            // entries, both "". ToDictionary throws if two columns share an id.
            var userColumns = project.ProjectUserColumns.ResourceUserColumns
                .ToDictionary(k => k.Id, v => string.Empty);

            // A new estimate in the default mode, representing the rate, as a group resource starts with.
            var updatableResource = resourceSchedule.AddGroupResource(folderId, resourceDto.Name, resourceDto.Code, resourceDto.Description, resourceDto.Unit, resourceDto.State, resourceDto.BaseQuantity,
                new CostEstimate(defaultEstimateMode, EstimateRepresents.Rate), null, resourceDto.DurationType, resourceDto.Duration, projectSource, userColumns);

            // Raised only after the resource is in the schedule, so the fact refers to an added
            // item; lockScope is passed through unchanged and may be null.
            DomainFacts.Raise(new ResourcesCreated(projectId, new[] { updatableResource }, lockScope));

            // Only the listed properties are set; every other ResourceDto property keeps its
            // default, unlike the DTO that CloneResource gets from the DTO service.
            var createdResourceDto = new ResourceDto
            {
                Id = updatableResource.Id,
                ProjectId = projectId,
                ProjectName = project.Name,
                Name = updatableResource.Name,
                ResourceType = updatableResource.ResourceType,
                ResourceFolderId = updatableResource.FolderId,
                Description = updatableResource.Description,
                Unit = updatableResource.Unit,
                ProjectSource = projectSource,
                UserColumnValues = updatableResource.UserColumnValues,
            };

            return new AddResourceWithDtoResponse
            {
                NewResource = createdResourceDto,
            };
        }

        /// <summary>
        /// Keeps the DTO's folder id when a category folder has that id. Otherwise it requires a
        /// category folder whose name equals the resource type's enum name, then gets or creates a
        /// folder from ResourceFolderPath, falling back to the type's base folder when the helper
        /// returns null. The type folder found here is used only as an existence check.
        /// </summary>
        private Guid GenerateResourceFolders(Guid projectId, ResourceDto resourceDto, ResourceSchedule resourceSchedule)
        {
            var folderId = resourceDto.ResourceFolderId;
            // SingleOrDefault throws if more than one category folder has this id, so duplicate
            // ids fail here rather than picking one.
            if (resourceSchedule.CategoryFolders.SingleOrDefault(f => f.Id == resourceDto.ResourceFolderId) == null)
            {
                // The match is an exact, case-sensitive string comparison against the enum's
                // ToString() text.
                var resourceTypeFolder = resourceSchedule.CategoryFolders.FirstOrDefault(f => f.Name == resourceDto.ResourceType.ToString());
                if (resourceTypeFolder == null)
                    throw new ExpertEstimationException("A Resource Type Category for this Resource could not be found.");

                var orCreateFolderId = ResourceFolderHelper.GetOrCreateFolderId(projectId, resourceSchedule, resourceDto.ResourceFolderPath);
                folderId = orCreateFolderId ?? resourceSchedule.GetBaseFolderId(resourceDto.ResourceType);
            }

            return folderId;
        }

        /// <summary>
        /// Returns null for null input; otherwise builds a new identifier from the same matrix name
        /// and item name.
        /// </summary>
        private ExpertEstimation.Dtos.Matrices.MatrixItemIdentifier CloneMatrixItemIdentifier(ExpertEstimation.Dtos.Matrices.MatrixItemIdentifier mId)
        {
            if (mId == null)
                return null;

            return new ExpertEstimation.Dtos.Matrices.MatrixItemIdentifier(mId.MatrixName, mId.MatrixItemName);
        }

        /// <summary>
        /// The source must exist in the schedule and be an updatable group resource; otherwise
        /// ResourceNotFoundException or ResourceIsNotGroupResourceException is thrown before
        /// anything is added. Name, code, folder and the other descriptive values come from the
        /// DTO, not from the source.
        /// </summary>
        public CloneResourceWithDtoResponse CloneResource(Guid projectId, Guid sourceResourceId, ResourceDto dto, Guid? lockScope)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            if (!resourceSchedule.ItemsById.TryGetValue(sourceResourceId, out var sourceItem))
                throw new ResourceNotFoundException(sourceResourceId);

            if (!(sourceItem is IUpdatableGroupResource updatableSourceGroupResource))
                throw new ResourceIsNotGroupResourceException(sourceItem.Name);

            var sourceCostEstimate = updatableSourceGroupResource.CostEstimate;

            // The clone keeps the source's calculation mode but always represents a rate, whatever
            // the source estimate represents.
            var clonedCostEstimate = new Entities.CostEstimateAggregate.CostEstimate(sourceCostEstimate.Mode, EstimateRepresents.Rate);

            // The folder is resolved from the DTO, not from the source resource, so the clone can
            // land in a different folder.
            var folderId = GenerateResourceFolders(projectId, dto, resourceSchedule);

            sourceCostEstimate.Lines.ForEach(line =>
            {
                // Each copied line gets a fresh Guid so it doesn't share an id with its source
                // line; every other value is passed through as it stands.
                var clonedCostEstimateLine = new Entities.CostEstimateAggregate.CostEstimateLine(
                    Guid.NewGuid(),
                    line.LineNumber,
                    line.Description,
                    line.EnteredQuantity,
                    line.EnteredProduction,
                    line.EnteredNumber,
                    line.ResourceId,
                    line.MatrixItemIdentifier,
                    line.Formula,
                    line.IsExcluded,
                    line.Highlight,
                    line.IsBold,
                    line.IsUnderlined,
                    line.IsItalics,
                    line.Tags
                );
                // Lines are inserted in the source's order, keeping their original line numbers.
                clonedCostEstimate.InsertLine(projectId, clonedCostEstimateLine);
            });

            // Defines are turned into DTOs and applied through the update methods, so the new
            // estimate receives its own defines built from these values.
            var clonedQuestionDefines = new System.Collections.Generic.List<ExpertEstimation.Dtos.CostEstimates.QuestionDefineDto>();
            var clonedManagedDefines = new System.Collections.Generic.List<ExpertEstimation.Dtos.CostEstimates.ManagedDefineDto>();
            sourceCostEstimate.QuestionDefines.Defines.ForEach(define =>
            {
                var clonedDefine = new ExpertEstimation.Dtos.CostEstimates.QuestionDefineDto
                {
                    OrderNumber = define.OrderNumber,
                    Name = define.Name,
                    Value = define.Value,
                    DefaultValue = define.DefaultValue,
                    Question = define.Question,
                    DecimalPlaces = define.DecimalPlaces,
                    MinValue = define.MinValue,
                    MaxValue = define.MaxValue
                };
                clonedQuestionDefines.Add(clonedDefine);
            });
            sourceCostEstimate.ManagedDefines.Defines.ForEach(define => clonedManagedDefines.Add(new ExpertEstimation.Dtos.CostEstimates.ManagedDefineDto
            {
                Name = define.Name,
                Description = define.Description,
                OrderNumber = define.OrderNumber,
                Reference = define.Reference,
                SpreadsheetId = define.SpreadsheetId,
                SpreadsheetNamedReference = define.SpreadsheetNamedReference,
                Value = define.Value
            }));

            clonedCostEstimate.QuestionDefines.UpdateQuestionDefines(clonedQuestionDefines);
            clonedCostEstimate.ManagedDefines.UpdateManagedDefines(clonedManagedDefines);

            var project = _projectRepository.GetForRead(projectId);
            var projectSource = new ProjectSource(projectId, project.Name);

            // The clone gets a new id, and a null base quantity becomes the type's default through
            // GetValueOrDefault. User column values come from the source resource, whereas
            // AddResource starts them blank.
            var updatableResource = resourceSchedule.AddGroupResource(
                Guid.NewGuid(),
                folderId,
                dto.Name,
                dto.Code,
                dto.Description,
                dto.Unit,
                dto.State,
                dto.BaseQuantity.GetValueOrDefault(),
                clonedCostEstimate,
                dto.AutomaticFormula,
                dto.DurationType,
                dto.Duration,
                projectSource,
                updatableSourceGroupResource.UserColumnValues);

            DomainFacts.Raise(new ResourcesCreated(projectId, new[] { updatableResource }, lockScope));

            // The returned DTO is built by the DTO service from the added resource, using a
            // context it fetches for the project.
            var contextDto = _dtoDomainService.GetContext(projectId, false);
            var resourceDto = _dtoDomainService.ToDto(projectId, updatableResource, contextDto, 0);

            return new CloneResourceWithDtoResponse
            {
                NewResource = resourceDto,
            };
        }
    }
}

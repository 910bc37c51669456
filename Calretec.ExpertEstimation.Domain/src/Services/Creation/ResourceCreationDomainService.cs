/*
 * Creates resources and resource category folders in a project's resource schedule, either by
 * rebuilding them from reinsert models, by pasting clipboard data, or by copying one resource from
 * a linked project. Every write path loads the schedule with GetForWrite against the base class's
 * UnitOfWork and changes that aggregate in place. Paste is the main flow. It filters the requests
 * and creates or overwrites one entity per request through GetOrCreateResource. Then it pastes
 * cost estimates into group resources, raises ResourcesCreated and ResourcesUpdated facts, and
 * finally recalculates the pasted resources. AddFromLinkedResource reuses Paste with Rename
 * requests built from the linked project's clipboard data.
 */
#region Using Directives

using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Helpers.Resource;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;

#endregion


namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
	/// <summary>
	/// All public write operations load the schedule through GetForWrite with the UnitOfWork passed
	/// to the base constructor, so changes made here land in that unit.
	/// </summary>
	public class ResourceCreationDomainService : DomainServiceThatWritesAggregates, IResourceCreationDomainService
	{
		#region Fields

		/// <summary>
		/// Read both for the project name in AddFromLinkedResource and for the resource user column
		/// ids that seed new resources.
		/// </summary>
		private readonly IProjectRepository _projectRepository;
		private readonly IProjectSourceQueryDomainService _projectSourceQueryDomainService;
		private readonly IResourceScheduleRepository _resourceScheduleRepository;
		private readonly IResourcesQueryDomainService _resourcesQueryDomainService;
		private readonly IResourceReInsertDomainService _resourceReInsertDomainService;
		private readonly IResourceClipboardDomainService _resourceClipboardDomainService;
		private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
		/// <summary>
		/// Runs last in Paste, over every pasted entity together with its rate timestamp.
		/// </summary>
		private readonly IPastedResourceCalculator _pastedResourceCalculator;
		private readonly IResourceDtoDomainService _resourceDtoDomainService;
		/// <summary>
		/// Read once per paste to map calculation template names to ids.
		/// </summary>
		private readonly IResourceCalculationTemplatesRepository _templatesRepository;
		/// <summary>
		/// Pastes the cost estimate of each pasted group resource.
		/// </summary>
		private readonly ICostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;

		#endregion


		#region Constructor

		/// <summary>
		/// Only stores the dependencies and performs no null checks; unitOfWork goes to the base
		/// class.
		/// </summary>
		public ResourceCreationDomainService(IUnitOfWork unitOfWork, IProjectRepository projectRepository, IProjectSourceQueryDomainService projectSourceQueryDomainService, IResourceScheduleRepository resourceScheduleRepository, IResourcesQueryDomainService resourcesQueryDomainService, IResourceReInsertDomainService resourceReInsertDomainService, IResourceClipboardDomainService resourceClipboardDomainService, IProjectPropertiesDomainService projectPropertiesDomainService, IPastedResourceCalculator pastedResourceCalculator, IResourceDtoDomainService resourceDtoDomainService, IResourceCalculationTemplatesRepository templatesRepository, ICostEstimatesUpdateDomainService costEstimatesUpdateDomainService) : base(unitOfWork)
		{
			_projectRepository = projectRepository;
			_projectSourceQueryDomainService = projectSourceQueryDomainService;
			_resourceScheduleRepository = resourceScheduleRepository;
			_resourcesQueryDomainService = resourcesQueryDomainService;
			_resourceReInsertDomainService = resourceReInsertDomainService;
			_resourceClipboardDomainService = resourceClipboardDomainService;
			_projectPropertiesDomainService = projectPropertiesDomainService;
			_pastedResourceCalculator = pastedResourceCalculator;
			_resourceDtoDomainService = resourceDtoDomainService;
			_templatesRepository = templatesRepository;
			_costEstimatesUpdateDomainService = costEstimatesUpdateDomainService;
}

		#endregion


		#region Operations

		/// <summary>
		/// Rebuilds each model as a resource in the schedule and reinserts any currency a base
		/// resource uses that the project lacks, using the model's own exchange rates. Returns an
		/// empty response; the created resources are reported only through the raised fact.
		/// </summary>
		public ReInsertResourcesResponse ReInsert(Guid projectId, IEnumerable<ResourceReInsertModel> models, Guid? lockScope)
		{
			var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

			var insertedResources = new List<IResource>();

			foreach (var resourceReInsertModel in models)
			{
				var resource = _resourceReInsertDomainService.FromReInsertModel(projectId, resourceSchedule, resourceReInsertModel);
				insertedResources.Add(resource);

				if (resource is BaseResource baseResource)
				{
					//do this check defensively as the reinsert model may not always be validated against the API
					var currency = _projectPropertiesDomainService.GetCurrencyProperties(projectId);
					// The match is an exact comparison of currency codes, so the currency is
					// reinserted whenever no project currency carries the resource's code.
					var projectCurrency = currency.ProjectCurrencies.FirstOrDefault(c => c.CurrencyCode == baseResource.CurrencyCode);
					if (projectCurrency == null)
					{
						// The cast assumes that a model yielding a BaseResource is a
						// BaseResourceReInsertModel; any other model type throws
						// InvalidCastException here.
						var resourceCurrency = GetCurrencyModel((BaseResourceReInsertModel)resourceReInsertModel);
						_projectPropertiesDomainService.ReinsertCurrency(projectId, resourceCurrency);
					}
				}
			}

			// Raised once for the whole batch after the loop, and raised even when models was
			// empty.
			DomainFacts.Raise(new ResourcesCreated(projectId, insertedResources.ToArray(), lockScope));

			return new ReInsertResourcesResponse();
		}

		/// <summary>
		/// Copies the currency code and both conversion directions from the model.
		/// </summary>
		private ResourceCurrencyReinsertDto GetCurrencyModel(BaseResourceReInsertModel model)
		{
			var resourceCurrency = new ResourceCurrencyReinsertDto
			{
				CurrencyCode = model.CurrencyCode,
				BaseCurrencyToCurrency = model.BaseCurrencyToCurrency,
				CurrencyToBaseCurrency = model.CurrencyToBaseCurrency
			};

			return resourceCurrency;
		}

		/// <summary>
		/// Unlike ReInsert, this raises its fact only when at least one folder was produced, and it
		/// passes no lock scope; undoableOperationId only reaches the reinsert service.
		/// </summary>
		public ReInsertFoldersResponse ReInsertFolder(Guid projectId, IEnumerable<ResourceFolderReInsertModel> reInsertModels, Guid? undoableOperationId)
		{
			var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

			var insertedFolders = new List<IResourceFolder>();
			insertedFolders.AddRange(_resourceReInsertDomainService.FromReInsertModel(resourceSchedule, reInsertModels, undoableOperationId));
			if (insertedFolders.Any())
			{
				DomainFacts.Raise(new ResourceCategoryFoldersCreated(projectId, insertedFolders.ToArray(), null));
			}

			return new ReInsertFoldersResponse();
		}

		/// <summary>
		/// Returns NewResourceIdByPastedResourceId, InsertedResources, UpdatedResources and
		/// GroupResourceCostEstimateLineLookup filled in. Null or empty requests return an empty
		/// response before any repository is read.
		/// </summary>
		public ResourcePasteResponse Paste(Guid projectId, IEnumerable<ResourcePasteRequestDto> requests, IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines, IEnumerable<TakeOffSetPasteRequest> newTakeOffs, CodeSetsPasteContext codeSetsPasteContext, bool costEstimateLineCountMustMatchExistingData, Guid? lockScope)
		{
			var response = new ResourcePasteResponse();

			if (requests == null || !requests.Any())
			{
				return response;
			}

			// This separate read copy is used only for the circular reference check after each
			// group resource's estimate is pasted.
			var resourceScheduleReadOnly = _resourceScheduleRepository.GetForRead(projectId, false);
			var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
			var resourceCalcTemplates = _templatesRepository.GetForRead(projectId);

			// Lets GetOrCreateResource resolve a pasted TemplateName to a template id in this
			// project.
			var templateLookup = resourceCalcTemplates.Items.ToDictionaryWithCapacity(i => i.Name,  i => i.Id);
			// Holds every non-blank code in the schedule. GetOrCreateResource adds each code it
			// assigns, so two pasted resources both carrying an existing code "A1" neither keep
			// "A1" nor clash with each other.
			var existingCodes = resourceSchedule.ItemsById.Values.Where(r => r.Code.IsNotNullOrWhiteSpace()).Select(r => r.Code).ToHashSet();
			// Keyed by name and used only by the filter below.
			var existingResourcesByName = resourceSchedule.ItemsById.Values.ToDictionaryWithCapacity(r => r.Name);
			// Filled while the Select runs; ToArray forces every GetOrCreateResource call before
			// any estimate is pasted, so PasteEstimate sees the complete mapping.
			var newResourceIdByPastedResourceId = new Dictionary<Guid, Guid>();

			// Only Rename requests, or Overwrite requests whose name already exists as a group
			// resource or as a base resource without a quoted rate, are pasted. Overwrite requests
			// for quoted-rate base resources or for names not in the schedule are dropped silently
			// and get no id mapping.
			var resourcePasteModels = requests.Where(r => r.NameConflictResolution == ResourceNameConflictResolution.Rename ||
			                                              (existingResourcesByName.ContainsKey(r.Resource.Name) &&
			                                               (existingResourcesByName[r.Resource.Name] is IGroupResource ||
			                                                !((IBaseResource)existingResourcesByName[r.Resource.Name]).IsQuotedRate)))
				.Select(request =>
			{

				// An exception from GetOrCreateResource stops the paste before any estimate is
				// pasted or any fact is raised.
				var resourcePasteModel = (resource: request.Resource,
					entity: GetOrCreateResource(projectId, request, resourceSchedule, response, templateLookup, existingCodes),
					costEstimateLineCountMustMatchExistingData);

				// Dictionary.Add throws ArgumentException if two requests carry the same pasted
				// resource id.
				newResourceIdByPastedResourceId.Add(request.Resource.Id, resourcePasteModel.entity.Id);

				return resourcePasteModel;
			}).ToArray();

			// The mapping holds only the requests that passed the filter.
			response.NewResourceIdByPastedResourceId.AddRange(newResourceIdByPastedResourceId);

			//Dictionary of Resource and Date time of value
			var rateLockedResourcesTimestamp = resourcePasteModels.ToDictionaryWithCapacity(k => k.entity, v => v.resource.RateLastChanged ?? DateTime.Now);

			// Only ResourceType.Other entities are group resources with estimates, so the cast
			// below depends on this filter.
			var formulaActiveResources = resourcePasteModels.Where(m => m.entity.ResourceType == ResourceType.Other);
			// Computed once from the newly pasted global defines and take-offs and shared by every
			// estimate paste below.
			var changedDefineLookup = CostEstimateLineHelper.GetChangedDefines(newGlobalDefines, newTakeOffs);

			foreach (var resourcePasteModel in formulaActiveResources)
			{
				// Safe only because of the ResourceType.Other filter above.
				var entity = (IGroupResource)resourcePasteModel.entity;

				// An entry already present for this pasted id, for example one supplied by the
				// caller, is reused rather than replaced, and that entry is the one passed to
				// PasteEstimate.
				if (!codeSetsPasteContext.ResourceIdLookups.ContainsKey(resourcePasteModel.resource.Id))
				{
					codeSetsPasteContext.ResourceIdLookups.Add(resourcePasteModel.resource.Id, new ItemIdLookupsContext { PastedId = resourcePasteModel.resource.Id, NewItemId = entity.Id });
				}

				// Writes the pasted estimate into the entity's existing CostEstimate, which is
				// cast to the concrete CostEstimate type. It also passes the whole current
				// schedule and the pasted-to-new id mapping.
				_costEstimatesUpdateDomainService.PasteEstimate(projectId, resourcePasteModel.resource.CostEstimate, resourcePasteModel.resource.CostEstimate.Mode, (CostEstimate)entity.CostEstimate, resourceSchedule.ItemsById.Values, null, newResourceIdByPastedResourceId, changedDefineLookup, codeSetsPasteContext.ResourceIdLookups.GetValueOrDefault(resourcePasteModel.resource.Id), resourcePasteModel.costEstimateLineCountMustMatchExistingData, true, false, 1.0m);

				// Runs per group resource right after its estimate is pasted, using the new
				// entity's id, name and estimate.
				resourceScheduleReadOnly.CheckGroupResourceForCircularReferences(entity.Id, entity.Name, entity.CostEstimate);
			}

			//Only store lookups when a line has been successfully pasted
			response.GroupResourceCostEstimateLineLookup = codeSetsPasteContext.ResourceIdLookups.Where(r => r.Value.NewCostEstimateLineIdByPastedId.Any())
				.ToDictionaryWithCapacity(k => k.Key, v => v.Value.NewCostEstimateLineIdByPastedId.ToDictionaryWithCapacity(k => k.Key, kv => kv.Value));

			// Inserted and updated are told apart by whether the entity's id appears among the
			// DTOs in InsertedResources, which only Rename requests add to. Every other pasted
			// entity is raised as updated.
			var inserted = resourcePasteModels.Where(r => response.InsertedResources.Any(ir => ir.Value.Id == r.entity.Id)).Select(r => r.entity).ToArray();
			// ResourcesCreated carries only entities whose id matched a DTO in InsertedResources.
			if (inserted.Any())
			{
				DomainFacts.Raise(new ResourcesCreated(projectId, inserted, lockScope));
			}

			// Except removes the inserted entities, leaving every pasted entity that was not
			// inserted.
			var updated = resourcePasteModels.Select(r => r.entity).Except(inserted).ToArray();
			if (updated.Any())
			{
				DomainFacts.Raise(new ResourcesUpdated(projectId, lockScope, updated.Select(i => new UpdateResourceMetadata(i, true)).ToArray()));
			}
			// Runs after both facts are raised, with the timestamps gathered before any estimate
			// was pasted.
			_pastedResourceCalculator.CalculatePastedResources(projectId, rateLockedResourcesTimestamp, false);

			return response;
		}

		/// <summary>
		/// Copies one resource from another project into this one as a new, renamed resource.
		/// Throws ResourceNotFoundException when the id is not in the linked schedule.
		/// </summary>
		public AddFromLinkedResourceResponse AddFromLinkedResource(Guid projectId, Guid linkedProjectId, Guid linkedResourceId)
		{
			var project = _projectRepository.GetForRead(projectId);
			var linkedResourceSchedule = _resourceScheduleRepository.GetForRead(linkedProjectId);
			if (!linkedResourceSchedule.ItemsById.TryGetValue(linkedResourceId, out var linkedResource))
			{
				throw new ResourceNotFoundException(linkedResourceId);
			}

			// The clipboard data is requested by the linked resource's name, not by its id.
			var clipboard = _resourcesQueryDomainService.GetResourcesForClipboard(linkedProjectId, new List<string> { linkedResource.Name });
			var pasteRequests = clipboard.ResourceScheduleDetails.Resources.Select(r => new ResourcePasteRequestDto
			{
				Resource = r,
				NameConflictResolution = ResourceNameConflictResolution.Rename
			});

			// The source is taken from the linked project.
			var projectSource = _projectSourceQueryDomainService.GetProjectSource(linkedProjectId);

			// The paste uses no lock scope, no new defines or take-offs and a fresh code sets
			// context. The returned DTO describes the last entry of InsertedResources; Last throws
			// InvalidOperationException if nothing was inserted.
			var pastedResource = Paste(projectId, pasteRequests.ToArray(), Array.Empty<GlobalDefinePasteRequestDto>(), Array.Empty<TakeOffSetPasteRequest>(), new CodeSetsPasteContext(), false, default).InsertedResources.Last();

			var resourceDto = new ResourceDto
			{
				Id = pastedResource.Value.Id,
				ProjectId = projectId,
				ProjectName = project.Name,
				Name = pastedResource.Value.Name,
				ResourceType = pastedResource.Value.ResourceType,
				Description = pastedResource.Value.Description,
				Unit = pastedResource.Value.Unit,
				ProjectSource = projectSource,
				UserColumnValues = GetUserColumnDictionary(projectId),
			};

			return new AddFromLinkedResourceResponse
			{
				NewResource = resourceDto
			};
		}

		/// <summary>
		/// Adds an unnamed folder under parentId, passing null for the name argument, and returns
		/// its DTO.
		/// </summary>
		public AddCategoryFolderResponse CreateCategoryFolder(Guid projectId, Guid parentId, Guid lockScope)
		{
			var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

			var newFolder = resourceSchedule.AddNewCategoryFolder(projectId, parentId, null, lockScope);

			return new AddCategoryFolderResponse { NewFolder = _resourceDtoDomainService.ToDto(projectId, newFolder) };
		}

		/// <summary>
		/// The folder gets a fresh Guid as its id.
		/// </summary>
		public CreateNamedCategoryFolderResponse CreateNamedCategoryFolder(Guid projectId, Guid parentId, string name)
		{
			var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

			var newFolder = resourceSchedule.AddNewNamedCategoryFolder(projectId, Guid.NewGuid(), parentId, name);

			return new CreateNamedCategoryFolderResponse { NewFolder = _resourceDtoDomainService.ToDto(projectId, newFolder) };
		}

		/// <summary>
		/// Returns the entity for one request. For Overwrite it is the existing resource with the
		/// same name; for Rename it is a new resource under a unique name. The pasted field values
		/// are then applied to the entity, and response is updated as a side effect. Codes it
		/// assigns are added to existingCodes.
		/// </summary>
		private IResource GetOrCreateResource(Guid projectId, ResourcePasteRequestDto request, ResourceSchedule resourceSchedule, ResourcePasteResponse result, IDictionary<string, Guid> templateLookups, ISet<string> existingCodes)
		{
			//If there's no category for the resource type can't paste the resource
			var resourceTypeCategory = resourceSchedule.CategoryFolders.FirstOrDefault(f => f.Name == request.Resource.ResourceType.ToString());
			if (resourceTypeCategory == null)
			{
				throw new ExpertEstimationException("A Resource Type Category for this Resource could not be found.");
			}

			//If the folder doesn't exist already, new folders will be created
			var folderId = ResourceFolderHelper.GetOrCreateFolderId(projectId, resourceSchedule, request.Resource.FolderPath) ?? resourceSchedule.GetBaseFolderId(request.Resource.ResourceType);

			IUpdatableResource resource = null;
			// Pasted data keeps its own project source when it has one; otherwise the resource is
			// credited to the current project.
			var projectSource = request.Resource.ProjectSource != null ?
				new ProjectSource(request.Resource.ProjectSource.ProjectId, request.Resource.ProjectSource.ProjectName) :
				_projectSourceQueryDomainService.GetProjectSource(projectId);

			//Only resources with the same name should be considered as duplicates irrespective of foldering
			switch (request.NameConflictResolution)
			{
				case ResourceNameConflictResolution.Overwrite:
					// SingleOrDefault throws if two resources in the schedule share this name.
					resource = resourceSchedule.ItemsById.Values.SingleOrDefault(r => r.Name == request.Resource.Name);

					if (resource == null)
					{
						throw new ResourceNameNotFoundException(request.Resource.Name);
					}

					// Group resources (Other) cannot become base resources or the reverse.
					// Switching between two non-Other types is allowed.
					if ((request.Resource.ResourceType == ResourceType.Other && resource.ResourceType != ResourceType.Other) ||
						(request.Resource.ResourceType != ResourceType.Other && resource.ResourceType == ResourceType.Other))
					{
						throw new InvalidOperationException($"Cannot convert a {resource.ResourceType.ToDescription()} resource to a " +
							$"{request.Resource.ResourceType.ToDescription()} resource.");
					}

					// When SetResourceTypeId returns false, the folder is still moved with
					// SetFolderId.
					if (!resource.SetResourceTypeId(projectId, request.Resource.ResourceType, folderId))
					{
						resource.SetFolderId(projectId, folderId);
					}

					// Recorded before the pasted values below are applied to the resource.
					result.UpdatedResources.Resources.Add(_resourceClipboardDomainService.ToClipboardModel<ResourceClipboardModel>(projectId, resource, resource.ProjectSource ?? _projectSourceQueryDomainService.GetProjectSource(projectId)));

					break;
				case ResourceNameConflictResolution.Rename:
					// Made unique against every resource name in the schedule, comparing
					// case-sensitively in the current culture.
					var uniqueName = request.Resource.Name.ToUniqueString(resourceSchedule.ItemsById.Values.Select(r => r.Name).ToArray(), StringComparison.CurrentCulture);

					if (request.Resource.IsGroupResource)
					{
						// The new group resource takes its estimate mode from the pasted estimate.
						// Its user columns start empty and are filled by UpdateUserColumnValues
						// below.
						resource = resourceSchedule.AddGroupResource(folderId, uniqueName, request.Resource.CostEstimate.Mode, projectSource, GetUserColumnDictionary(projectId));
					}
					else
					{
						var baseCurrency = _projectPropertiesDomainService.GetCurrencyProperties(projectId).ProjectBaseCurrency;
						// An empty or whitespace currency code falls back to the project base
						// currency when the resource is created. SetCurrencyCode further down
						// is skipped for such a code.
						var resourceCurrency = request.Resource.CurrencyCode.IsNullOrWhiteSpace() ? baseCurrency : request.Resource.CurrencyCode;

						resource = resourceSchedule.AddBaseResource(uniqueName, request.Resource.ResourceType, folderId, resourceCurrency, projectSource, GetUserColumnDictionary(projectId));
					}

					break;
			}

			// Reached only for a NameConflictResolution value that neither case handles.
			if (resource == null)
			{
				throw new ExpertEstimationException("A resource could not be properly generated from given paste data.");
			}

			// An empty code stays null. A code equal to the resource's current code is kept as is,
			// which lets an Overwrite keep its own code. Any other code is made unique against the
			// codes already in the schedule and those taken earlier in this paste, ignoring case.
			var resourceCode = string.IsNullOrEmpty(request.Resource.Code) ? null : request.Resource.Code == resource.Code ? request.Resource.Code : request.Resource.Code.ToUniqueString(existingCodes, StringComparison.CurrentCultureIgnoreCase);

			if(resourceCode != null)
			{
				existingCodes.Add(resourceCode);
			}

			// The setters from here on run for both Overwrite and Rename, so an Overwrite replaces
			// the existing resource's description, unit, state and other values with the pasted
			// ones.
			resource.SetCode(resourceCode);
			resource.SetDescription(request.Resource.Description);
			resource.SetUnit(projectId, request.Resource.Unit);
			resource.SetState(projectId, request.Resource.State);
			resource.SetAutomaticFormula(request.Resource.AutomaticFormula);
			resource.SetProjectSource(projectId, projectSource);
			resource.UpdateUserColumnValues(projectId, request.Resource.UserColumnValues);

			if (resource.ResourceType == ResourceType.Other)
			{
				var groupResource = (IUpdatableGroupResource)resource;
				// A missing base quantity becomes 0.
				groupResource.SetBaseQuantity(projectId, request.Resource.BaseQuantity.GetValueOrDefault());
				groupResource.SetDuration(projectId, request.Resource.Duration);
				groupResource.SetDurationType(projectId, request.Resource.DurationType);
			}
			else
			{
				var baseResource = (IUpdatableBaseResource)resource;
				baseResource.SetSupplier(projectId, request.Resource.Supplier);
				baseResource.SetTaxImpost(projectId, request.Resource.TaxImpost.GetValueOrDefault());
				// A missing applied factor and units per day default to 1.0, while a missing tax
				// impost, base rate and rate adjustment default to 0. SellRate is passed through
				// unchanged.
				baseResource.SetAppliedFactor(projectId, request.Resource.AppliedFactor.GetValueOrDefault(1.0m));
				baseResource.SetBaseRate(projectId, request.Resource.BaseRate.GetValueOrDefault());
				baseResource.SetSellRate(projectId, request.Resource.SellRate);
				baseResource.SetRateAdjustment(projectId, request.Resource.RateAdjustment.GetValueOrDefault());
				baseResource.SetUnitsPerDay(projectId, request.Resource.UnitsPerDay.GetValueOrDefault(1.0m));
				if (!request.Resource.CurrencyCode.IsNullOrWhiteSpace())
				{
					baseResource.SetCurrencyCode(projectId, request.Resource.CurrencyCode);
				}
				baseResource.UpdateCarbonProfileAllocations(projectId, request.Resource.CarbonProfileAllocations);
				Guid? templateId = default;
				// An unknown or blank template name sets the template id to null. For example,
				// "Labour" with no template of that name clears any template on an overwritten
				// resource.
				if (request.Resource.TemplateName.IsNotNullOrWhiteSpace() && templateLookups.ContainsKey(request.Resource.TemplateName))
				{
					templateId = templateLookups[request.Resource.TemplateName];
				}
				baseResource.SetTemplateId(projectId, templateId);
				// A null UnitsPerUnit leaves the existing entries untouched; a non-null list, even
				// an empty one, replaces them all.
				if (request.Resource.UnitsPerUnit != null)
				{
					baseResource.ClearResourceUnitPerUnit(projectId);
					foreach (var unitPerUnit in request.Resource.UnitsPerUnit)
					{
						baseResource.AddResourceUnitPerUnit(projectId, unitPerUnit.Unit, unitPerUnit.UnitMultiplier, unitPerUnit.Comment);
					}
				}
			}

			// Fetched separately for each pasted resource.
			var context = _resourceDtoDomainService.GetContext(projectId);
			switch (request.NameConflictResolution)
			{
				case ResourceNameConflictResolution.Rename:
					// Keyed by the pasted name, not the unique name, which Paste and
					// AddFromLinkedResource both rely on to find inserted entities.
					result.InsertedResources.Add(request.Resource.Name, _resourceDtoDomainService.ToDto(projectId, resource, context));
					break;
				case ResourceNameConflictResolution.Overwrite:
					break;
			}

			return resource;
		}

		/// <summary>
		/// Maps every resource user column id of the project to an empty string. The project is
		/// read again on each call.
		/// </summary>
		private Dictionary<Guid, string> GetUserColumnDictionary(Guid projectId)
		{
			var project = _projectRepository.GetForRead(projectId);

			//Handle Resource User Columns, any data added can't be present
			return project.ProjectUserColumns.ResourceUserColumns.ToDictionaryWithCapacity(k => k.Id, v => string.Empty);
		}
		#endregion

		/// <summary>
		/// Writes each backslash-separated segment of path on its own line by printing the part
		/// before the first backslash and recursing on the rest. For example, "A\B\C" prints A, B
		/// and C, and a trailing backslash prints a final empty line.
		/// </summary>
		public void DisplayFolderPaths(string path)
		{
			//Display the path until you reach the end
			var index = path.IndexOf('\\');
			if (index < 0)
			{
				Console.WriteLine(path);
				return;
			}

			Console.WriteLine(path.Substring(0, index));
			DisplayFolderPaths(path.Substring(index + 1));
		}
	}
}

/*
 * Builds clipboard models of project resources, pairing each resource with its calculation result,
 * folder path, template name, currency details, units-per-unit entries, carbon profile allocations
 * and project source. The public entry points load project-wide lookups from repositories on each
 * call. They then cast the resource and its result to dynamic so that the runtime types choose
 * between the base-resource and group-resource overloads. Currency, units-per-unit and
 * cost-estimate parts are delegated to the other clipboard services injected here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
	public class ResourceClipboardDomainService : DomainService, IResourceClipboardDomainService
	{
		#region Dependency Injected
		private readonly ICostEstimateClipboardDomainService _costEstimateClipboardDomainService;
		private readonly IResourceCurrencyClipboardDomainService _resourceCurrencyClipboardDomainService;
		private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
		private readonly IResourceCalculationTemplatesRepository _templatesRepository;
		private readonly IResourceScheduleRepository _resourceScheduleRepository;
		private readonly IProjectSourceQueryDomainService _projectSourceQueryDomainService;
		private readonly IResourceUnitsPerUnitClipboardDomainService _resourceUnitsPerUnitClipboardDomainService;
		private readonly ICarbonProfileRepository _carbonProfileRepository;
		#endregion

		#region Constructor
		public ResourceClipboardDomainService(
			ICostEstimateClipboardDomainService costEstimateClipboardDomainService,
			IResourceCurrencyClipboardDomainService resourceCurrencyClipboardDomainService,
			IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
			IResourceCalculationTemplatesRepository templatesRepository,
			IResourceScheduleRepository resourceScheduleRepository,
			IProjectSourceQueryDomainService projectSourceQueryDomainService,
			IResourceUnitsPerUnitClipboardDomainService resourceUnitsPerUnitClipboardDomainService,
			ICarbonProfileRepository carbonProfileRepository)
		{
			_costEstimateClipboardDomainService = costEstimateClipboardDomainService;
			_resourceCurrencyClipboardDomainService = resourceCurrencyClipboardDomainService;
			_resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
			_templatesRepository = templatesRepository;
			_resourceScheduleRepository = resourceScheduleRepository;
			_projectSourceQueryDomainService = projectSourceQueryDomainService;
			_resourceUnitsPerUnitClipboardDomainService = resourceUnitsPerUnitClipboardDomainService;
			_carbonProfileRepository = carbonProfileRepository;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Looks up the project source and forwards to the overload taking it; callers that already
		/// hold a ProjectSource can call that overload directly and skip the query.
		/// </summary>
		public T ToClipboardModel<T>(Guid projectId, IResource resource)
			where T : ResourceClipboardModel, new()
		{
			var projectSource = _projectSourceQueryDomainService.GetProjectSource(projectId);

			return ToClipboardModel<T>(projectId, resource, projectSource);
		}

		/// <summary>
		/// The calculation result is matched by Name rather than by Id, so the first result with an
		/// equal name wins, and it is null when none matches. Folder, template-name and
		/// carbon-profile lookups are built for the whole project on every call. Casting both
		/// resource and result to dynamic defers overload resolution to run time. The protected
		/// overload whose parameter types fit the actual objects is the one that runs.
		/// </summary>
		public T ToClipboardModel<T>(Guid projectId, IResource resource, ProjectSource source)
			where T : ResourceClipboardModel, new()
		{
			var projectSource = source;
			var calculationResult = _resourceScheduleCalculationResultsRepository
				.GetForRead(projectId)
				.ItemsById
				.Values
				.FirstOrDefault(r => r.Name == resource.Name);
			var folderLookups = _resourceScheduleRepository
				.GetForRead(projectId)
				.CategoryFolders
				.ToDictionaryWithCapacity(f => f.Id);
			var templateLookups = _templatesRepository
				.GetForRead(projectId)
				.Items
				.ToDictionaryWithCapacity(i => i.Id, i => i.Name);
			var carbonProfilesById = _carbonProfileRepository.GetForRead(projectId).ItemsById;

			return ToClipboardModel<T>(
				projectId, projectSource, (dynamic)resource, (dynamic)calculationResult, folderLookups, templateLookups, carbonProfilesById);
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Maps a non-group resource, including rates, supplier, tax, currency, units-per-unit
		/// entries and carbon allocations. Without a calculation result, RateLastChanged falls back
		/// to the local current time. templateLookups is indexed directly, so it must contain every
		/// template id a resource points at; a null template id gives an empty TemplateName. The
		/// currency model is fetched per resource, so each call queries the project's currencies
		/// again.
		/// </summary>
		protected T ToClipboardModel<T>(Guid projectId, ProjectSource projectSource, IBaseResource resource,
			IBaseResourceCalculationResult calculationResult, IDictionary<Guid, IUpdatableResourceFolder> folderLookups,
			IDictionary<Guid, string> templateLookups, IDictionary<Guid, ICarbonProfile> carbonProfilesById)
			where T : ResourceClipboardModel, new()
		{
			var clipboardModel = new T
			{
				Id = resource.Id,
				Name = resource.Name,
				Code = resource.Code,
				Description = resource.Description,
				AppliedFactor = resource.AppliedFactor,
				BaseRate = resource.BaseRate,
				ResourceType = resource.ResourceType,
				SellRate = resource.SellRate,
				RateAdjustment = resource.RateAdjustment,
				State = resource.State,
				Supplier = resource.Supplier,
				TaxImpost = resource.TaxImpost,
				Unit = resource.Unit,
				UnitsPerDay = resource.UnitsPerDay,
				FolderId = resource.FolderId,
				RateLastChanged = calculationResult == null ? (DateTimeOffset?)DateTime.Now : calculationResult.RateLastChanged,
				FolderPath = resource.FolderId.GetFolderPath(folderLookups),
				CurrencyCode = resource.CurrencyCode,
				ResourceCurrency = _resourceCurrencyClipboardDomainService.ToClipboardModel(projectId, resource.CurrencyCode),
				UnitsPerUnit = _resourceUnitsPerUnitClipboardDomainService.ToClipboardModels(resource.UnitsPerUnit),
				TemplateName = resource.ResourceTemplateId != null
					? templateLookups[resource.ResourceTemplateId.Value]
					: string.Empty,
				AutomaticFormula = resource.AutomaticFormula,
				UserColumnValues = resource.UserColumnValues,
				CarbonProfileAllocations = CarbonProfileAllocationClipboardModel.Create(
					resource.CarbonProfileAllocations, carbonProfilesById),
				ProjectSource = new ProjectSourceClipboardModel(projectSource.ProjectId,
					projectSource.ProjectName)
			};

			return clipboardModel;
		}

		/// <summary>
		/// Maps a group resource: it copies base quantity, duration and duration type, but no
		/// rates, supplier, currency or carbon allocations. RateLastChanged uses the same
		/// current-time fallback as the base overload when no result exists.
		/// </summary>
		protected T ToClipboardModel<T>(Guid projectId, ProjectSource projectSource, IGroupResource resource,
			IGroupResourceCalculationResult calculationResult, IDictionary<Guid, IUpdatableResourceFolder> folderLookups,
			IDictionary<Guid, string> templateLookups, IDictionary<Guid, ICarbonProfile> carbonProfilesById)
			where T : ResourceClipboardModel, new()
		{
			var clipboardModel = new T
			{
				Id = resource.Id,
				Name = resource.Name,
				Code = resource.Code,
				Description = resource.Description,
				BaseQuantity = resource.BaseQuantity,
				ResourceType = resource.ResourceType,
				State = resource.State,
				Unit = resource.Unit,
				FolderId = resource.FolderId,
				RateLastChanged = calculationResult == null ? (DateTimeOffset?)DateTime.Now : calculationResult.RateLastChanged,
				FolderPath = resource.FolderId.GetFolderPath(folderLookups),
				AutomaticFormula = resource.AutomaticFormula,
				DurationType = resource.DurationType,
				Duration = resource.Duration,
				UserColumnValues = resource.UserColumnValues,
				ProjectSource = new ProjectSourceClipboardModel(projectSource.ProjectId,
					projectSource.ProjectName)
			};

			if (resource.CostEstimate != null)
			{
				// The cost estimate is converted against the group's base quantity. The ?.
				// operator passes a null cost-estimate result when the group has no calculation
				// result, and the estimate is set only when the resource has one.
				clipboardModel.CostEstimate = _costEstimateClipboardDomainService.ToClipboardModel(resource.BaseQuantity,
					"Group Resource", "Base Quantity", resource.CostEstimate, calculationResult?.CostEstimateCalculationResult);
			}

			return clipboardModel;
		}
		#endregion
	}
}

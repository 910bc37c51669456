/*
 * Reads the project's resource schedule, converts its category folders to FolderDto objects
 * through the DTO domain service, and indexes those DTOs by folder Id.
 * ItemGroupingBaseFactory.Populate builds this lookup once per run and passes it into the grouping
 * context with the schedule and resource result lookups. Strategies can then find a category's
 * folder by its Id.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

/// <summary>
/// Maps each resource category folder Id of the project to its DTO.
/// </summary>
public class ResourceTypeCategoryLookupFactory : IResourceTypeCategoryLookupFactory
{
	private readonly IResourceScheduleRepository _resourceScheduleRepository;

	private readonly IResourceDtoDomainService _resourceDtoDomainService;

	public ResourceTypeCategoryLookupFactory(IResourceScheduleRepository resourceScheduleRepository, IResourceDtoDomainService resourceDtoDomainService)
	{
		_resourceScheduleRepository = resourceScheduleRepository;
		_resourceDtoDomainService = resourceDtoDomainService;
	}

	public Dictionary<Guid, FolderDto> Create(Guid projectId)
	{
		// The schedule is read again on every Create call, because this class stores no state
		// beyond its two services.
		ResourceSchedule resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
		// ToArray walks CategoryFolders a single time here, and only the resulting array is passed
		// to the service.
		IUpdatableResourceFolder[] categoryFolders = resourceSchedule.CategoryFolders.ToArray();
		// ToDictionary throws if two folder DTOs share an Id.
		return _resourceDtoDomainService.ToDtos(projectId, categoryFolders).ToDictionary((FolderDto k) => k.Id, (FolderDto v) => v);
	}
}

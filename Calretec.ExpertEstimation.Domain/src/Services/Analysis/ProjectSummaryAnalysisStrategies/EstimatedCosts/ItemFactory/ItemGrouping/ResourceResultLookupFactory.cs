/*
 * Reads the resource schedule calculation results of one project and returns their ItemsById
 * dictionary. ItemGroupingBaseFactory.Populate calls Create once per run and places the result in
 * the grouping context beside the schedule lookups.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

/// <summary>
/// Gives the resource calculation results of a project, keyed by resource Id, with deleted results
/// left out.
/// </summary>
public class ResourceResultLookupFactory : IResourceResultLookupFactory
{
	private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

	public ResourceResultLookupFactory(IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
	{
		_resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
	}

	public IDictionary<Guid, IResourceCalculationResult> Create(Guid projectId)
	{
		// Each call reads the aggregate from the repository again; this class keeps no cache.
		return _resourceScheduleCalculationResultsRepository.GetForRead(projectId, false).ItemsById;
	}
}

/*
 * Bundles a project, its estimated costs and its resource schedule calculation results for DTO
 * building, and keeps the results' ItemsById lookup alongside them.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ResourceDtoContext
    {
    public ResourceDtoContext
        (Project project,
         EstimatedCosts estimatedCosts,
         ResourceScheduleCalculationResults resourceScheduleCalculationResults)
    {
        Project = project;
        EstimatedCosts = estimatedCosts;
        ResourceScheduleCalculationResults = resourceScheduleCalculationResults;
        // Captured once at construction. Assigning a new ResourceScheduleCalculationResults later
        // does not refresh this lookup, and a null results argument throws here.
        ResourceCalculationResultsById = ResourceScheduleCalculationResults.ItemsById;
    }

	public Project Project
	{
		get;
		set;
	}

	public EstimatedCosts EstimatedCosts
	{
		get;
		set;
	}

	public ResourceScheduleCalculationResults ResourceScheduleCalculationResults
	{
		get;
		set;
	}

	public IDictionary<Guid, IResourceCalculationResult> ResourceCalculationResultsById
	{
		get;
		set;
	}
}
}

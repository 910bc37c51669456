/*
 * Copies the project-level settings that the resource schedule calculation needs from a project
 * and its result aggregate into a flat object. Values are read once in the constructor, so later
 * changes to the project are not seen.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
	public class ResourceScheduleCalculationProjectContext : IResourceScheduleCalculationProjectContext
	{
		/// <summary>
		/// Reads ProjectCurrencySettings twice, so the project must have currency settings or
		/// construction throws NullReferenceException.
		/// </summary>
		public ResourceScheduleCalculationProjectContext(Project project, ProjectResult projectResult)
		{
			ProjectId = project.Id;
			// Comes from the results aggregate, not the project; ModifyRateChangedDate on the
			// calculation context exposes it.
			IsCalculated = projectResult.IsCalculatedForResources;
			CalculateUnfinishedTotals = project.CalculateUnfinishedTotals;
			CalculateResourceUnitsPerUnit = project.CalculateResourceUnitsPerUnit;
			ProjectBaseCurrency = project.ProjectCurrencySettings.ProjectBaseCurrency;
			ProjectCurrencies = project.ProjectCurrencySettings.ProjectCurrencies;
			ResourceRateLastChangedAgeLimits = project.ResourceLastModifiedAgeLimit;
			OtherResourceTypeTitle = project.OtherResourceTypeTitle;
		}

		public Guid ProjectId { get; }
		public bool IsCalculated { get; }
		public bool CalculateUnfinishedTotals { get; }
		public bool CalculateResourceUnitsPerUnit { get; }
		public string ProjectBaseCurrency { get; }
		public IEnumerable<IProjectCurrency> ProjectCurrencies { get; }
		public Dictionary<ResourceType, int?> ResourceRateLastChangedAgeLimits { get; }
		/// <summary>
		/// The only member with a setter, so it can be changed after construction.
		/// </summary>
		public string OtherResourceTypeTitle { get; set; }
	}
}

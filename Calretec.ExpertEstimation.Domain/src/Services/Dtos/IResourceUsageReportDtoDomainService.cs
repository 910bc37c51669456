/*
 * Maps a resource usage into a report DTO in one of two ways: from project estimated costs with a
 * total picked by the caller, or from a resource usage calculator.
 */
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IResourceUsageReportDtoDomainService
	{
		/// <summary>
		/// totalSelector reads a nullable decimal total from an IResourceTypeEstimatedCosts.
		/// </summary>
		ResourceUsagesForReportsDto Map(ResourceUsage resourceUsage, ProjectEstimatedCosts projectEstimatedCosts,
			Func<IResourceTypeEstimatedCosts, decimal?> totalSelector);

		ResourceUsagesForReportsDto Map(ResourceUsage resourceUsage, ResourceUsageCalculator resourceUsageCalculator);
	}
}

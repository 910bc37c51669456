/*
 * Persistable margin settings: the margin list and three decimals are settable, while post-margin
 * adjustments, risks and opportunities, and the per-resource-type dictionary are get-only, so
 * callers change their contents rather than replace them.
 */
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IProjectMarginSettings : IGetPersisted
  {
    IProjectMargin[] Margins { get; set; }

    decimal ProvisionalSumsMarginPercentage { get; set; }

    decimal TaxPercentage { get; set; }

    decimal FixedMargin { get; set; }

    IPostMarginAdjustment[] PostMarginAdjustments { get;}

    IRiskAndOpportunity[] RiskAndOpportunities { get; }

		IReadOnlyDictionary<ResourceType, IResourceTypeMarginSettings> ResourceTypeMargins { get; }
	}

}

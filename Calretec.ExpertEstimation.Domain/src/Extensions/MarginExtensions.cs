/*
 * Maps a margin settings aggregate to a MarginDto. Id and Version come from the aggregate itself;
 * everything else comes from its ProjectMarginSettings, with each child converted through its own
 * ToDto.
 */
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class MarginExtensions
    {
        public static MarginDto ToDto(this MarginSettings marginSettings)
        {
            ProjectMarginDto[] margins = ProjectMarginDto.Create(marginSettings.ProjectMarginSettings.Margins);

            // Each resource type margin is converted with its dictionary key passed in. Every
            // collection is materialized with ToList so the DTO holds no lazy queries over the
            // entity, and Version is carried as VersionHash.
            return new MarginDto
            {
                Id = marginSettings.Id,
                Margins = margins,
                FixedMargin = marginSettings.ProjectMarginSettings.FixedMargin,
                ProvisionalSumsMarginPercentage = marginSettings.ProjectMarginSettings.ProvisionalSumsMarginPercentage,
                ResourceTypeMarginSettings = marginSettings.ProjectMarginSettings.ResourceTypeMargins.Keys.Select(k => marginSettings.ProjectMarginSettings.ResourceTypeMargins[k].ToDto(k)).ToList(),
                PostmarginAdjustments = marginSettings.ProjectMarginSettings.PostMarginAdjustments.Select(a => a.ToDto()).ToList(),
                RiskAndOpportunities = marginSettings.ProjectMarginSettings.RiskAndOpportunities.Select(r => r.ToDto()).ToList(),
                PremarginAdjustments = marginSettings.ProjectMarginSettings.PremarginAdjustments.Select(r => r.ToDto()).ToList(),
                VersionHash = marginSettings.Version,
            };
        }
    }
}

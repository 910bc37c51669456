/*
 * Builds a serializable snapshot of a project's margin settings from an IProjectMarginSettings.
 * Create converts each collection to its DTO form. Margins go through ProjectMarginDto.Create,
 * resource-type margins are built from key/value pairs, and post-margin adjustments and risks and
 * opportunities are converted item by item. It then copies the fixed margin, the provisional-sums
 * margin percentage and the tax percentage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Calculations.Calculators;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract, ProtoContract]
    public class ProjectMarginSettingsDto
    {
        /// <summary>
        /// The collection properties default to empty arrays or lists rather than null when an
        /// instance is created with new.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public ProjectMarginDto[] ProjectMargins { get; set; } = {};

        [DataMember, ProtoMember(2)]
        public decimal ProvisionalSumsMarginPercentage { get; set; }

        [DataMember, ProtoMember(3)]
        public decimal TaxPercentage { get; set; }

        [DataMember, ProtoMember(4)]
        public decimal FixedMargin { get; set; }

        [DataMember, ProtoMember(5)]
        public List<PostMarginAdjustmentDto> PostMarginAdjustments { get; set; } = new List<PostMarginAdjustmentDto>();

        [DataMember, ProtoMember(6)]
        public List<RiskAndOpportunityDto> RiskAndOpportunities { get; set; } = new List<RiskAndOpportunityDto>();

        [DataMember, ProtoMember(7)]
        public ResourceTypeMarginSettingsDto[] ResourceTypeMargins { get; set; } = { };

        /// <summary>
        /// Reads every member of projectMarginSettings, so a null argument or a null collection on
        /// it throws. Each output keeps the enumeration order of its source.
        /// </summary>
        public static ProjectMarginSettingsDto Create(IProjectMarginSettings projectMarginSettings)
        {
            ProjectMarginDto[] projectMargins = ProjectMarginDto.Create(projectMarginSettings.Margins);

            // Each source entry's Key and Value are handed to
            // ResourceTypeMarginSettingsDto.Create. The resulting array follows the source's
            // enumeration order.
            ResourceTypeMarginSettingsDto[] resourceTypeMargins = projectMarginSettings.ResourceTypeMargins.Select((i) =>
            {
                return ResourceTypeMarginSettingsDto.Create(i.Key, i.Value);
            }
            ).ToArray();

            // ToList runs the conversion immediately, so changes made to the source lists
            // afterwards do not appear in the DTO.
            var postMarginAdjustments = projectMarginSettings.PostMarginAdjustments.Select(PostMarginAdjustmentDto.Create).ToList();
            var risksAndOpportunities = projectMarginSettings.RiskAndOpportunities.Select(RiskAndOpportunityDto.Create).ToList();

            return new ProjectMarginSettingsDto
                   {
                       ProjectMargins              = projectMargins,
                       FixedMargin                 = projectMarginSettings.FixedMargin,
                       ProvisionalSumsMarginPercentage = projectMarginSettings.ProvisionalSumsMarginPercentage,
                       ResourceTypeMargins         = resourceTypeMargins,
                       PostMarginAdjustments       = postMarginAdjustments,
                       RiskAndOpportunities        = risksAndOpportunities,
                       TaxPercentage               = projectMarginSettings.TaxPercentage
                   };
        }
    }
}

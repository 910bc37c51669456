/*
 * Converts project margin settings to and from a protobuf-net contract. The percentages and the
 * fixed margin are copied directly. Each adjustment, risk-and-opportunity and resource-type
 * collection is rebuilt element by element through its own surrogate conversion. Margins are
 * always stored as ProjectMargin instances: on the way out any other margin is turned into one,
 * and on the way back they are exposed again as IProjectMargin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using ProtoBuf;

#pragma warning disable RECS0165
namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class ProjectMarginSettingsSurrogate
    {
        public ProjectMarginSettingsSurrogate()
        {
            PostMarginAdjustments = Array.Empty<PostMarginAdjustmentSurrogate>();
            RiskAndOpportunities = Array.Empty<RiskAndOpportunitySurrogate>();
            PremarginAdjustments = Array.Empty<PremarginAdjustmentSurrogate>();
            Margins = Array.Empty<ProjectMargin>();
            // Every collection starts empty rather than null, so a surrogate built without
            // arguments converts back without a null reaching Select or Cast.
            ResourceTypeMargins = new Dictionary<ResourceType, ResourceTypeMarginSettingsSurrogate>();
        }

        public ProjectMarginSettingsSurrogate(ProjectMargin[] margins, decimal provisionalSumsMarginPercentage, decimal taxPercentage, decimal fixedMargin, PostMarginAdjustmentSurrogate[] postMarginAdjustments, RiskAndOpportunitySurrogate[] riskAndOpportunities, PremarginAdjustmentSurrogate[] premarginAdjustments, Dictionary<ResourceType, ResourceTypeMarginSettingsSurrogate> resourceTypeMargins)
        {
            Margins = margins;
            ProvisionalSumsMarginPercentage = provisionalSumsMarginPercentage;
            TaxPercentage = taxPercentage;
            FixedMargin = fixedMargin;
            PostMarginAdjustments = postMarginAdjustments;
            RiskAndOpportunities = riskAndOpportunities;
            PremarginAdjustments = premarginAdjustments;
            ResourceTypeMargins = resourceTypeMargins;
        }

        /// <summary>
        /// Declared as the concrete ProjectMargin type rather than IProjectMargin, and
        /// ProjectMargins brings every margin to this type before it is stored.
        /// </summary>
        [ProtoMember(1)]
        public ProjectMargin[] Margins { get; }

        [ProtoMember(2)]
        public decimal ProvisionalSumsMarginPercentage { get; }

        [ProtoMember(3)]
        public decimal TaxPercentage { get; }

        [ProtoMember(4)]
        public decimal FixedMargin { get; }

        [ProtoMember(5)]
        public PostMarginAdjustmentSurrogate[] PostMarginAdjustments { get; }

        [ProtoMember(6)]
        public RiskAndOpportunitySurrogate[] RiskAndOpportunities { get; }

        [ProtoMember(7)]
        public PremarginAdjustmentSurrogate[] PremarginAdjustments { get; }

        /// <summary>
        /// Keyed by ResourceType, so there is at most one settings entry for each resource type.
        /// </summary>
        [ProtoMember(8)]
        public Dictionary<ResourceType, ResourceTypeMarginSettingsSurrogate> ResourceTypeMargins { get; }

        public static implicit operator ProjectMarginSettingsSurrogate(ProjectMarginSettings value)
        {
            if (value == null) return null;

            // Each element is first cast to its concrete domain type, which is the type the
            // surrogate's implicit operator accepts.
            var postMarginAdjustments = value.PostMarginAdjustments
                .Select(i => (PostMarginAdjustmentSurrogate)(PostMarginAdjustment)i).ToArray();
            var riskAndOpportunities = value.RiskAndOpportunities.Select(i => (RiskAndOpportunitySurrogate)(RiskAndOpportunity)i).ToArray();

            var premarginAdjustments = value.PremarginAdjustments.Select(i => (PremarginAdjustmentSurrogate)(PremarginAdjustment)i).ToArray();

            // Keys are kept as they are, and each value is cast to ResourceTypeMarginSettings and
            // then converted.
            var resourceTypeMargins = value.ResourceTypeMargins.ToDictionaryWithCapacity(i => i.Key, i => (ResourceTypeMarginSettingsSurrogate)(ResourceTypeMarginSettings)i.Value);

            // ProjectMargins yields lazily, so it is ToArray that actually walks value.Margins and
            // creates any new ProjectMargin instances.
            var projectMargins = ProjectMargins(value).ToArray();

            return new ProjectMarginSettingsSurrogate(projectMargins, value.ProvisionalSumsMarginPercentage, value.TaxPercentage, value.FixedMargin, postMarginAdjustments, riskAndOpportunities, premarginAdjustments, resourceTypeMargins);
        }

        /// <summary>
        /// Yields margins in source order. An element that is already a ProjectMargin comes back as
        /// the same instance, and any other element is replaced by the result of
        /// ProjectMargin.Create. For example, two ProjectMargin objects followed by one other
        /// margin give three items, the third of them newly created.
        /// </summary>
        private static IEnumerable<ProjectMargin> ProjectMargins(ProjectMarginSettings value)
        {
            foreach (var margin in value.Margins)
            {
                if (margin is ProjectMargin projectMargin)
                    yield return projectMargin;
                else
                    yield return ProjectMargin.Create(margin);
            }
        }

        public static implicit operator ProjectMarginSettings(ProjectMarginSettingsSurrogate value)
        {
            if (value == null) return null;

            // Cast only views each stored ProjectMargin as an IProjectMargin, and the same
            // instances are passed to the domain object.
            var margins = value.Margins.Cast<IProjectMargin>().ToArray();

            var postMarginAdjustments = value.PostMarginAdjustments.Select(i => (PostMarginAdjustment)i).ToArray();

            var riskAndOpportunities = value.RiskAndOpportunities.Select(i => (RiskAndOpportunity)i).ToArray();

            var premarginAdjustments = value.PremarginAdjustments.Select(i => (PremarginAdjustment)i).ToArray();

            // Values go back to ResourceTypeMarginSettings and are then upcast to
            // IResourceTypeMarginSettings, so the resulting dictionary is typed by the interface.
            var resourceTypeMargins = value.ResourceTypeMargins.ToDictionaryWithCapacity(i => i.Key, i => (IResourceTypeMarginSettings)(ResourceTypeMarginSettings)i.Value);

            return new ProjectMarginSettings(margins, value.ProvisionalSumsMarginPercentage, value.TaxPercentage, value.FixedMargin, postMarginAdjustments, riskAndOpportunities, premarginAdjustments, resourceTypeMargins);
        }

    }

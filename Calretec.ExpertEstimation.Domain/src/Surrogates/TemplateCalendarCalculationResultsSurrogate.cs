/*
 * Handles a project's template calendar results, with the time they were last calculated and the
 * aggregate version, converting them to and from a protobuf surrogate. Each result passes through
 * TemplateCalendarCalculationResultSurrogate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TemplateCalendarCalculationResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<TemplateCalendarCalculationResultSurrogate> Items { get; }

        /// <summary>
        /// Nullable and copied unchanged in both directions, so an absent value stays null.
        /// </summary>
        [ProtoMember(3)]
        public DateTimeOffset? LastCalculated { get; }

        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// Items start empty, so a stream with no results reads back as empty.
        /// </summary>
        public TemplateCalendarCalculationResultsSurrogate()
        {
            Items = new List<TemplateCalendarCalculationResultSurrogate>();
        }

        public TemplateCalendarCalculationResultsSurrogate(Guid projectId, List<TemplateCalendarCalculationResultSurrogate> items,
            DateTimeOffset? lastCalculated, int version)
        {
            ProjectId = projectId;
            Items = items;
            LastCalculated = lastCalculated;
            Version = version;
        }

        public static implicit operator TemplateCalendarCalculationResultsSurrogate(TemplateCalendarCalculationResults value)
        {
            // Each item is cast to the concrete result class before its surrogate conversion,
            // which throws for any other type.
            return value == null ? null : new TemplateCalendarCalculationResultsSurrogate(
                value.Id,
                value.Items.Select(i => (TemplateCalendarCalculationResultSurrogate)(TemplateCalendarCalculationResult)i).ToList(),
                value.LastCalculated,
                value.Version);
        }

        public static implicit operator TemplateCalendarCalculationResults(TemplateCalendarCalculationResultsSurrogate value)
        {
            // Null items become empty, and the list is typed as the result interface.
            // LastCalculated goes to the constructor, while Version is set in the initializer
            // after it.
            return value == null ? null : new TemplateCalendarCalculationResults(
                    value.ProjectId,
                    (value.Items ?? new List<TemplateCalendarCalculationResultSurrogate>())
                        .Select<TemplateCalendarCalculationResultSurrogate, ITemplateCalendarCalculationResult>(i => (TemplateCalendarCalculationResult)i)
                        .ToList(),
                    value.LastCalculated)
                { Version = value.Version };
        }
    }
}

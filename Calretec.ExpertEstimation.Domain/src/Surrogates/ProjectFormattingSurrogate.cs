/*
 * Serializes a project's formatting as an id plus an array of element surrogates. Each direction
 * maps null to null and converts the array element by element through
 * ProjectFormattingElementSurrogate.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using ProtoBuf;

#pragma warning disable RECS0165
namespace Calretec.ExpertEstimation.Domain.Surrogates;

[ProtoContract]
public class ProjectFormattingSurrogate
    {
        public ProjectFormattingSurrogate()
        {
            FormattingElements = new ProjectFormattingElementSurrogate[0];
        }

        public ProjectFormattingSurrogate(Guid id, ProjectFormattingElementSurrogate[] formattingElements)
        {
            Id = id;
            FormattingElements = formattingElements;
        }

        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public ProjectFormattingElementSurrogate[] FormattingElements { get; }

        public static implicit operator ProjectFormattingSurrogate(ProjectFormatting value)
        {
            return value == null ? 
                null : new ProjectFormattingSurrogate(value.Id, value.FormattingElements?.Select(i => (ProjectFormattingElementSurrogate)i).ToArray() ?? new ProjectFormattingElementSurrogate[0]);
        }

        public static implicit operator ProjectFormatting(ProjectFormattingSurrogate value)
        {
            // Id is set after construction because the ProjectFormatting constructor takes only
            // the elements.
            return value == null ? null : new ProjectFormatting(value.FormattingElements?.Select(i => (ProjectFormattingElement)i).ToArray() ?? new ProjectFormattingElement[0]) { Id = value.Id };
        }
    }

/*
 * Converts a project's subcontractor comparisons to and from a protobuf surrogate so the aggregate
 * can be written and read with protobuf-net. Each comparison passes through its own surrogate's
 * conversions, and the version travels with the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SubcontractorComparisonsSurrogate
    {
        /// <summary>
        /// The numbers in the ProtoMember attributes are the field tags written to the stream;
        /// renumbering one stops older stored data from reading back into this member.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<SubcontractorComparisonSurrogate> Comparisons { get; }

        [ProtoMember(3)]
        public int Version { get; }

        /// <summary>
        /// Starts with an empty list, so a message with no comparisons reads back as empty rather
        /// than null, since protobuf writes no field for an empty list.
        /// </summary>
        public SubcontractorComparisonsSurrogate()
        {
            Comparisons = new List<SubcontractorComparisonSurrogate>();
        }

        public SubcontractorComparisonsSurrogate(Guid projectId, List<SubcontractorComparisonSurrogate> comparisons, int version)
        {
            ProjectId = projectId;
            Comparisons = comparisons;
            Version = version;
        }

        public static implicit operator SubcontractorComparisonsSurrogate(SubcontractorComparisons value)
        {
            // Each element is cast to SubcontractorComparison so that class's conversion to its
            // surrogate applies; an element of any other type makes the cast throw.
            return value == null ? null : new SubcontractorComparisonsSurrogate(
                value.Id,
                value.Comparisons.Select(i => (SubcontractorComparisonSurrogate)(SubcontractorComparison)i).ToList(),
                value.Version);
        }

        public static implicit operator SubcontractorComparisons(SubcontractorComparisonsSurrogate value)
        {
            // A null list is read as empty. Version is set in the initializer, which runs after
            // the constructor, so the stored version replaces whatever the constructor gives.
            return value == null ? null : new SubcontractorComparisons(
                    value.ProjectId,
                    (value.Comparisons ?? new List<SubcontractorComparisonSurrogate>()).Select(i => (SubcontractorComparison)i).ToList())
                { Version = value.Version };
        }
    }
}

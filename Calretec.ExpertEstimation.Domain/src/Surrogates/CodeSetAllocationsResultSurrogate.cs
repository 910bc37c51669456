/*
 * Wraps a project's allocation results for protobuf-net: the project Guid, one surrogate per code
 * set, a last-calculated timestamp and a version number. Converting from CodeSetAllocationsResult
 * copies its Id into ProjectId and turns each code set result into a
 * CodeSetAllocationResultSurrogate, which converts its own items in turn. One cast therefore
 * converts the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeSetAllocationsResultSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<CodeSetAllocationResultSurrogate> Items { get; }

        /// <summary>
        /// LastCalculated goes through NullableDateTimeOffsetSurrogate, which the two operators
        /// convert implicitly to and from the entity's value.
        /// </summary>
        [ProtoMember(3)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }

        [ProtoMember(4)]
        public int Version { get; }

        public CodeSetAllocationsResultSurrogate()
        {
            Items = new List<CodeSetAllocationResultSurrogate>();
        }

        public CodeSetAllocationsResultSurrogate(Guid projectId, List<CodeSetAllocationResultSurrogate> items, NullableDateTimeOffsetSurrogate lastCalculated, int version)
        {
            ProjectId = projectId;
            Items = items;
            LastCalculated = lastCalculated;
            Version = version;
        }

        public static implicit operator CodeSetAllocationsResultSurrogate(CodeSetAllocationsResult value)
        {
            return value != null ? new CodeSetAllocationsResultSurrogate(value.Id, value.Items.Select(i => (CodeSetAllocationResultSurrogate)(CodeSetAllocationResult)i).ToList(), value.LastCalculated, value.Version) : null;
        }

        public static implicit operator CodeSetAllocationsResult(CodeSetAllocationsResultSurrogate value)
        {
            // The entity constructor takes no version, so the object initializer sets Version
            // after construction. Leaving it out would drop the stored version.
            return value != null ? new CodeSetAllocationsResult(value.ProjectId, 
                value.Items.Select<CodeSetAllocationResultSurrogate, ICodeSetAllocationResult>(i => (CodeSetAllocationResult)i).ToList(), value.LastCalculated){Version = value.Version} : null;
        }
    }
}

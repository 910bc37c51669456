/*
 * Serializes a project's code sets through protobuf-net as a project Guid, a list of
 * CodeSetSurrogate and a version. Converting from CodeSets maps its Id to ProjectId and each code
 * set through CodeSetSurrogate. Converting back rebuilds each CodeSet and sets Version after
 * construction, because the CodeSets constructor takes only the id and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeSetsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<CodeSetSurrogate> Items { get; }

        [ProtoMember(3)]
        public int Version { get; }

        public CodeSetsSurrogate()
        {
            // An empty list keeps Items non-null for instances built this way.
            Items = new List<CodeSetSurrogate>();
        }

        public CodeSetsSurrogate(Guid projectId, List<CodeSetSurrogate> items, int version)
        {
            ProjectId = projectId;
            Items = items;
            Version = version;
        }

        public static implicit operator CodeSetsSurrogate(CodeSets value)
        {
            return value != null ? new CodeSetsSurrogate(value.Id, value.Items.Select(i => (CodeSetSurrogate)(CodeSet)i).ToList(), value.Version) : null;
        }

        public static implicit operator CodeSets(CodeSetsSurrogate value)
        {
            return value != null ? new CodeSets(value.ProjectId, value.Items.Select(i => (CodeSet)i).ToList()) {Version = value.Version} : null;
        }
    }
}

/*
 * Carries a code set's allocation results through protobuf-net as the code set's Guid plus a list
 * of per-code result surrogates. The implicit operators convert the list element by element
 * through CodeAllocationResult, so converting this type also converts every nested result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeSetAllocationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid CodeSetId { get; }

        [ProtoMember(2)]
        public List<CodeAllocationResultSurrogate> Items { get; }

        public CodeSetAllocationResultSurrogate()
        {
            // Starting with an empty list keeps Items non-null for an instance made this way,
            // which the operators need when they call Select.
            Items = new List<CodeAllocationResultSurrogate>();
        }

        public CodeSetAllocationResultSurrogate(Guid codeSetId, List<CodeAllocationResultSurrogate> items)
        {
            CodeSetId = codeSetId;
            Items = items;
        }

        public static implicit operator CodeSetAllocationResultSurrogate(CodeSetAllocationResult value)
        {
            return value != null ? new CodeSetAllocationResultSurrogate(value.CodeSetId, value.Items.Select(i => (CodeAllocationResultSurrogate)(CodeAllocationResult)i).ToList()) : null;
        }

        public static implicit operator CodeSetAllocationResult(CodeSetAllocationResultSurrogate value)
        {
            return value != null ? new CodeSetAllocationResult(value.CodeSetId, value.Items.Select<CodeAllocationResultSurrogate, ICodeAllocationResult>(i => (CodeAllocationResult)i).ToList()) : null;
        }
    }
}

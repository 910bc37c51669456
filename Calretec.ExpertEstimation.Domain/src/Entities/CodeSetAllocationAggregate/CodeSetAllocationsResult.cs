/*
 * Holds the code-set allocation results for one project, with the project Id and the
 * last-calculated time passed to the CalculatedAggregateWithinAProject base. Protobuf-net
 * serializes it through CodeSetAllocationsResultSurrogate, and Newtonsoft.Json builds it through
 * the marked constructor.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate
{
    [ProtoContract(Surrogate = typeof(CodeSetAllocationsResultSurrogate))]
    public class CodeSetAllocationsResult : CalculatedAggregateWithinAProject, ICodeSetAllocationsResult
    {
        public CodeSetAllocationsResult()
        {
            Items = new List<ICodeSetAllocationResult>();
        }

        public CodeSetAllocationsResult(Guid projectId) : base(projectId)
        {
            Items = new List<ICodeSetAllocationResult>();
        }

        [JsonConstructor]
        public CodeSetAllocationsResult(
            Guid projectId,
            List<ICodeSetAllocationResult> items,
            DateTimeOffset? lastCalculated) : base(projectId, lastCalculated)
        {
            // Copies the items into a new list; a null argument gives an empty list.
            Items = new List<ICodeSetAllocationResult>();
            if (items != null)
                Items.AddRange(items);
        }

        public List<ICodeSetAllocationResult> Items { get; set; }
    }
}

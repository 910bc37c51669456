/*
 * Collects allocation results for one code set, with one entry per code as long as entries are
 * added only through the two methods here. Both methods find the entry by code Id with a linear
 * search. On first use they create a CodeAllocationResult for that code, then write into the
 * entry. Protobuf-net serializes the class through CodeSetAllocationResultSurrogate, and
 * Newtonsoft.Json builds it through the marked constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate
{
    [ProtoContract(Surrogate = typeof(CodeSetAllocationResultSurrogate))]
    public class CodeSetAllocationResult : ICodeSetAllocationResult
    {
        public CodeSetAllocationResult()
        {
            Items = new List<ICodeAllocationResult>();
        }

        public CodeSetAllocationResult(Guid codeSetId)
        {
            CodeSetId = codeSetId;
            Items = new List<ICodeAllocationResult>();
        }

        [Newtonsoft.Json.JsonConstructor]
        public CodeSetAllocationResult(
            Guid codeSetId,
            List<ICodeAllocationResult> items)
        {
            CodeSetId = codeSetId;
            // Copies the items into a new list, so later edits to the caller's list do not reach
            // Items; a null argument leaves Items empty.
            Items = new List<ICodeAllocationResult>();
            
            if (items != null)
                Items.AddRange(items);
        }

        public List<ICodeAllocationResult> Items { get; set; }

        public Guid CodeSetId { get; set; }
        public void AddCodeCostAllocation(ICode allocationCode, IResource res, decimal resourceQty)
        {
            // Only the first entry whose CodeId matches is used.
            var costAllocation = Items.FirstOrDefault(c => c.CodeId == allocationCode.Id);
            if (costAllocation != null)
            {
                // The quantity is passed to the existing entry's AddQuantity rather than replacing
                // its usage.
                costAllocation.ResourceUsage.AddQuantity(res, resourceQty, false);
            }
            else
            {
                var allocation = new CodeAllocationResult(allocationCode.Id);
                allocation.ResourceUsage.AddQuantity(res, resourceQty, false);
                Items.Add(allocation);
            }
        }
        
        public void SetResourceTypeAmount(ICode allocationCode, ResourceType resourceType, decimal amount)
        {
            var costAllocation = Items.FirstOrDefault(c => c.CodeId == allocationCode.Id);
            if (costAllocation != null)
            {
                // Overwrites any earlier amount for this type: setting 100 and then 250 leaves
                // 250.
                costAllocation.ResourceTypeAmount[resourceType] = amount;
            }
            else
            {
                var allocation = new CodeAllocationResult(allocationCode.Id);
                allocation.ResourceTypeAmount[resourceType] = amount;
                Items.Add(allocation);
            }
        }
    }
}

/*
 * Defines the code allocation facts. There are four overhead cost schedule variants that only pass
 * the project id, codes and code set id to their CodeAllocationsUpdated base. There is also
 * ResourceCodeAllocationUpdated, which derives from ProjectRelatedFact and holds the same data
 * itself.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// The four overhead variants carry identical data. Each is a separate type so that an
    /// IHandle&lt;T&gt; can target one kind of allocation change.
    /// </summary>
    public class OverheadCostScheduleItemCodeAllocationsPercentagesChanged:CodeAllocationsUpdated
    {
        public OverheadCostScheduleItemCodeAllocationsPercentagesChanged(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId, codes, codeSetId)
        {
        }
    }

    public class OverheadCostScheduleItemCodeAllocationsReInserted : CodeAllocationsUpdated
    {
        public OverheadCostScheduleItemCodeAllocationsReInserted(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId, codes, codeSetId)
        {
        }
    }

    public class OverheadCostScheduleItemCodeAllocationsRemoved : CodeAllocationsUpdated
    {
        public OverheadCostScheduleItemCodeAllocationsRemoved(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId, codes, codeSetId)
        {
        }
    }

    public class OverheadScheduleCostEstimateLineAllocationsUpdated: CodeAllocationsUpdated
    {
        public OverheadScheduleCostEstimateLineAllocationsUpdated(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId, codes, codeSetId)
        {
        }
    }
    /// <summary>
    /// Unlike the classes above, this one stores Codes and CodeSetId itself, and both have public
    /// setters, so handlers can reassign them.
    /// </summary>
    public class ResourceCodeAllocationUpdated: ProjectRelatedFact
    {
        public ResourceCodeAllocationUpdated(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId)
        {
            Codes = codes;
            CodeSetId = codeSetId;
        }

        public ICode[] Codes { get; set; }
        public Guid CodeSetId { get; set; }
    }
}

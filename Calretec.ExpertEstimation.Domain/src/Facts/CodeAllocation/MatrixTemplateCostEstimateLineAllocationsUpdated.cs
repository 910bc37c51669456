using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// A CodeAllocationsUpdated subclass that adds nothing; its type alone marks allocation updates
    /// on matrix template cost estimate lines.
    /// </summary>
    public class MatrixTemplateCostEstimateLineAllocationsUpdated : CodeAllocationsUpdated
    {
        public MatrixTemplateCostEstimateLineAllocationsUpdated(Guid projectId, ICode[] codes, Guid codeSetId)
            : base(projectId, codes, codeSetId)
        {
        }
    }
}

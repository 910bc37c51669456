using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    /// <summary>
    /// Carries the same codes and code set id as CodeAllocationsUpdated but derives from
    /// ProjectRelatedFact directly, so it is not a CodeAllocationsUpdated and its properties have
    /// public setters.
    /// </summary>
    public class MatrixTemplateCodeAllocationUpdated : ProjectRelatedFact
    {
        public MatrixTemplateCodeAllocationUpdated(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId)
        {
            Codes = codes;
            CodeSetId = codeSetId;
        }

        public ICode[] Codes { get; set; }
        public Guid CodeSetId { get; set; }
    }
}

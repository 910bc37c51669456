using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.Codes
{
    /// <summary>
    /// Records codes removed from a code set, holding the code set object itself rather than its
    /// id; both properties are get-only.
    /// </summary>
    public class CodesRemoved : ProjectRelatedFact
    {
        public CodesRemoved(Guid projectId, ICode[] removedCodes, ICodeSet codeSet) : base(projectId)
        {
            RemovedCodes = removedCodes;
            CodeSet = codeSet;
        }

        public ICode[] RemovedCodes { get; }
        public ICodeSet CodeSet { get; }
    }
}

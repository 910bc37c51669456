/*
 * Base fact for code allocation changes in one project, carrying the affected codes and the id of
 * the code set that owns them.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    public class CodeAllocationsUpdated : ProjectRelatedFact
    {
        public CodeAllocationsUpdated(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId)
        {
            Codes = codes;
            CodeSetId = codeSetId;
        }

        /// <summary>
        /// The caller's array is stored by reference, not copied.
        /// </summary>
        public ICode[] Codes { get; private set; }
        public Guid CodeSetId { get; private set; }
    }
}

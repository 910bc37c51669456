/*
 * Records one code added to the code set with the given id in a project; both properties can be
 * reassigned after construction.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.Codes
{
    public class CodeAdded : ProjectRelatedFact
    {
        public CodeAdded(Guid projectId, ICode code, Guid codeSetId) : base(projectId)
        {
            Code = code;
            CodeSetId = codeSetId;
        }

        public ICode Code { get; set; }
        public Guid CodeSetId { get; set; }
    }
}

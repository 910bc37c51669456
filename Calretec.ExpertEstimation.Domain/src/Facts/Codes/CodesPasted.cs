/*
 * Records codes pasted into the code set with the given id in a project.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.Codes
{
    public class CodesPasted : ProjectRelatedFact
    {
        public CodesPasted(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId)
        {
            Code = codes;
            CodeSetId = codeSetId;
        }

        /// <summary>
        /// Holds the whole pasted array despite the singular name Code, and can be reassigned.
        /// </summary>
        public ICode[] Code { get; set; }
        public Guid CodeSetId { get; set; }
    }
}

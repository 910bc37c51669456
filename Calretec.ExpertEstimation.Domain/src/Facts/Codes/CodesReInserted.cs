/*
 * Records codes reinserted into the code set with the given id, with the same shape as
 * CodesPasted.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.Codes
{
    public class CodesReInserted : ProjectRelatedFact
    {
        public CodesReInserted(Guid projectId, ICode[] codes, Guid codeSetId) : base(projectId)
        {
            Code = codes;
            CodeSetId = codeSetId;
        }

        /// <summary>
        /// Holds the whole array despite the singular name Code.
        /// </summary>
        public ICode[] Code { get; set; }
        public Guid CodeSetId { get; set; }
    }
}

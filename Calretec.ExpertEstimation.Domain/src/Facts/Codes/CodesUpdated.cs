/*
 * Records updated codes in one code set by id; Codes is fed from an array and, unlike in
 * CodeLookupValuesUpdated, both properties are settable.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.Codes
{
    public class CodesUpdated : ProjectRelatedFact
    {
        public CodesUpdated(Guid projectId, Guid codeSetId, ICode[] codes) : base(projectId)
        {
            CodeSetId = codeSetId;
            Codes = codes;
        }

        public Guid CodeSetId { get; set; }
        public IEnumerable<ICode> Codes { get; set; }
    }
}

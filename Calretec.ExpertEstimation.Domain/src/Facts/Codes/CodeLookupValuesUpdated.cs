/*
 * Records lookup value updates for codes in one code set; both properties are get-only, so only
 * the constructor sets them.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.Codes
{
    public class CodeLookupValuesUpdated : ProjectRelatedFact
    {
        public CodeLookupValuesUpdated(Guid projectId, Guid codeSetId, ICode[] codes) : base(projectId)
        {
            CodeSetId = codeSetId;
            Codes = codes;
        }

        public Guid CodeSetId { get; }
        /// <summary>
        /// Exposed as IEnumerable&lt;ICode&gt; even though the constructor takes an array.
        /// </summary>
        public IEnumerable<ICode> Codes { get; }
    }
}

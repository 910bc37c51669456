/*
 * Records one code set, held as an ICodeSet reference, being added to a project; the property is
 * publicly settable.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetAdded : ProjectRelatedFact
    {
        public CodeSetAdded(Guid projectId, ICodeSet codeSet) : base(projectId)
        {
            CodeSet = codeSet;
        }

        public ICodeSet CodeSet { get; set; }
    }
}

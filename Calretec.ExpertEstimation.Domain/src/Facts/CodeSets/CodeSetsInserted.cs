/*
 * Records several code sets inserted into a project as an ICodeSet array, kept by reference and
 * publicly settable.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetsInserted : ProjectRelatedFact
    {
        public CodeSetsInserted(Guid projectId, ICodeSet[] codeSets) : base(projectId)
        {
            CodeSets = codeSets;
        }

        public ICodeSet[] CodeSets { get; set; }
    }
}

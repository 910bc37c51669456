/*
 * Records several code sets removed from a project as an ICodeSet array, kept by reference and
 * publicly settable.
 */
using System;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetsRemoved : ProjectRelatedFact
    {
        public CodeSetsRemoved(Guid projectId, ICodeSet[] codeSets) : base(projectId)
        {
            CodeSets = codeSets;
        }

        public ICodeSet[] CodeSets { get; set; }
    }
}

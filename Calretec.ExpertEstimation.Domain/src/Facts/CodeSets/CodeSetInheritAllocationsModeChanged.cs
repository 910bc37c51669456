/*
 * Records a change to a code set's inherit allocations mode by holding the CodeSet entity itself
 * rather than the new mode value.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetInheritAllocationsModeChanged : ProjectRelatedFact
    {
        public CodeSet CodeSet { get; set; }

        public CodeSetInheritAllocationsModeChanged(Guid projectId, CodeSet codeSet) : base(projectId)
        {
            CodeSet = codeSet;
        }
    }
}

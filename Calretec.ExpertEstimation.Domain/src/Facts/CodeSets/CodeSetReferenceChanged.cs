/*
 * Records a code set reference change by holding the CodeSet entity itself rather than the old or
 * new reference.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetReferenceChanged : ProjectRelatedFact
    {
        public CodeSet CodeSet { get; set; }
        public CodeSetReferenceChanged(Guid projectId, CodeSet codeSet) : base(projectId)
        {
            CodeSet = codeSet;
        }
    }
}

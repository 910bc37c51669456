/*
 * Records a description change by holding the concrete CodeSet entity rather than the changed
 * value, so readers see the entity as it is when read.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetDescriptionChanged : ProjectRelatedFact
    {
        public CodeSet CodeSet { get; set; }

        public CodeSetDescriptionChanged(Guid projectId, CodeSet codeSet) : base(projectId)
        {
            CodeSet = codeSet;
        }
    }
}

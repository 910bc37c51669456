/*
 * Records a code set name change by holding the CodeSet entity itself, so the name is read from
 * the entity, not stored here.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetNameChanged : ProjectRelatedFact
    {
        public CodeSet CodeSet { get; set; }

        public CodeSetNameChanged(Guid projectId, CodeSet codeSet) : base(projectId)
        {
            CodeSet = codeSet;
        }
    }
}

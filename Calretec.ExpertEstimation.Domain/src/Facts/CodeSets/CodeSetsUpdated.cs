/*
 * Carries the project id, handed to ProjectRelatedFact, and the CodeSet array given at
 * construction; the array stays replaceable through its public setter.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetsUpdated : ProjectRelatedFact
    {
        public CodeSetsUpdated(Guid projectId, CodeSet[] codeSets) : base(projectId)
        {
            CodeSets = codeSets;
        }

        public CodeSet[] CodeSets { get; set; }
    }
}

/*
 * Records a change to the code set setting named in the type by holding the CodeSet entity, so the
 * current setting is read from that entity.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeSets
{
    public class CodeSetSetValuesCalculatedBasedOnSpreadResultsChanged : ProjectRelatedFact
    {
        public CodeSet CodeSet { get; set; }
        public CodeSetSetValuesCalculatedBasedOnSpreadResultsChanged(Guid projectId, CodeSet codeSet) : base(projectId)
        {
            CodeSet = codeSet;
        }
    }
}

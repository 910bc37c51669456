/*
 * For one project, holds a set of calculated code sets as CodeSetDto objects, together with the
 * scheduled calculation type that produced them.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Facts.CodeAllocation
{
    public class CodeAllocationResultsCalculated : ProjectRelatedFact
    {
        public CodeAllocationResultsCalculated(Guid projectId, CodeSetDto[] results, ScheduledCalculationType sourceCalculationType) : base(projectId)
        {
            Results = results;
            SourceCalculationType = sourceCalculationType;
        }
        public CodeSetDto[] Results { get; private set; }
        /// <summary>
        /// Unlike Results, this property has a public setter, so it can be reassigned after
        /// construction.
        /// </summary>
        public ScheduledCalculationType SourceCalculationType { get; set; }
    }
}

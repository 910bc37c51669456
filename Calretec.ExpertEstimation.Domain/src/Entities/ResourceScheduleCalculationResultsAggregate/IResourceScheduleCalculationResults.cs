/*
 * Persistable owner of resource calculation result shards with a nullable last-calculated
 * timestamp; SetResults takes the new results as one sequence.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate
{
    public interface IResourceScheduleCalculationResults : IShardOwner<IResourceCalculationResult>, IGetPersisted
    {
        DateTimeOffset? LastCalculated { get; set; }

        void SetResults(IEnumerable<IResourceCalculationResult> newResults);
    }
}

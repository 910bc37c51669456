/*
 * Shard holding a collection of daily code flow results.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate
{
    public interface ICodeFlowCodeSetResult : IShard
    {
        ICollection<ICodeFlowDailyResult> DailyResults { get; }
    }
}

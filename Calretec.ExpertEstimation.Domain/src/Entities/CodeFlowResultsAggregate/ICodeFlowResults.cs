/*
 * Persistable container that owns code-set result shards; SetCodeFlowResults receives those
 * results keyed by Guid.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate
{
    public interface ICodeFlowResults : IGetPersisted, IShardOwner<ICodeFlowCodeSetResult>
    {
        void SetCodeFlowResults(IDictionary<Guid, ICodeFlowCodeSetResult> results);
    }
}

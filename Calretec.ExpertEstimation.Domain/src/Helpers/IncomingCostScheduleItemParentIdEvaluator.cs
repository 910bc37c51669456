using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    /// <summary>
    /// Chooses the parent for an incoming copied cost line: the already-resolved copy of its source
    /// parent if there is one, otherwise the target parent.
    /// </summary>
    public class IncomingCostScheduleItemParentIdEvaluator : IIncomingCostScheduleItemParentIdEvaluator
    {
        public Guid EvaluateParentId(
            IDictionary<Guid, Guid> resolvedIncomingItemIdsBySourceId,
            Guid targetItemParentId,
            Guid sourceCurrentParentId)
        {
            // An empty source parent means the source line was at the top, so it goes under the
            // target parent.
            if (sourceCurrentParentId == Guid.Empty)
            {
                return targetItemParentId;
            }

            // Either resolvedIncomingItemIdsBySourceId will have been passed in empty, or it contains the items
            // that have previously been resolved from the source nodes, in which case we should they exist here.
            return resolvedIncomingItemIdsBySourceId.IsNullOrEmpty()
                   || !resolvedIncomingItemIdsBySourceId.TryGetValue(sourceCurrentParentId, out var resolvedSourceParentId)
                ? targetItemParentId
                : resolvedSourceParentId;
        }
    }
}

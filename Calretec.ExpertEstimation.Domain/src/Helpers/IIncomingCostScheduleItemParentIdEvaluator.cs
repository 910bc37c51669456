/*
 * Picks a parent id for an incoming cost schedule item from the resolved ids keyed by source id,
 * the target's parent and the source's parent.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    public interface IIncomingCostScheduleItemParentIdEvaluator
    {
        Guid EvaluateParentId(IDictionary<Guid, Guid> resolvedIncomingItemIdsBySourceId, Guid targetItemParentId, Guid sourceCurrentParentId);
    }
}

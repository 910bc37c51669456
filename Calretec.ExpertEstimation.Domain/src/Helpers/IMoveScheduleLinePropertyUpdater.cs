/*
 * Updates line properties when cost schedule items move to a given line number under a parent, and
 * returns revert details keyed by item id. It is generic over any ICostScheduleItem type held in
 * the lookup.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    public interface IMoveScheduleLinePropertyUpdater
    {
        Dictionary<Guid, RevertMoveItemDetailsDto> UpdateLinesForMove<TCostScheduleItemType>(
            Guid projectId,
            IEnumerable<Guid> costScheduleItemIds,
            int insertAtLineNumber,
            IDictionary<Guid, TCostScheduleItemType> lookup,
            Guid parentId) where TCostScheduleItemType : ICostScheduleItem;
    }
}

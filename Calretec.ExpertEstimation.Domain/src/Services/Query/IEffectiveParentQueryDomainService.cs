/*
 * Resolves a Guid from a parent id using a lookup of cost schedule items keyed by Guid, for any
 * ICostScheduleItem type.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IEffectiveParentQueryDomainService
    {
        Guid GetId<TCostScheduleItem>(Guid parentId, IDictionary<Guid, TCostScheduleItem> itemLookup) where TCostScheduleItem: ICostScheduleItem;
    }
}

/*
 * Exposes direct cost item column data as a two-level read-only lookup: first by string key, then
 * by item Guid.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Helpers;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IHasDirectCostScheduleData
    {
        IReadOnlyDictionary<string, IReadOnlyDictionary<Guid, DirectCostItemColumnData>> DirectCostItemData { get; }
    }
}

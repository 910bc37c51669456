/*
 * Builds clipboard models for direct and overhead cost schedule items. The two ToClipboardModel
 * overloads convert one item at a time using lookups the caller has already built, while the two
 * Get methods take a project and item ids and return a model for a whole schedule.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface ICostScheduleItemClipboardDomainService
    {
        /// <summary>
        /// Converts one direct item. The three dictionaries are keyed by Guid, so estimates and
        /// results are found by id rather than by searching.
        /// </summary>
        DirectCostScheduleItemClipboardModel ToClipboardModel(
            Guid projectId,
            IDirectCostScheduleItem item,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimateById,
            IDictionary<Guid, IDirectCostScheduleItemCalculationResult> itemResultsById,
            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateResultById
        );

        /// <summary>
        /// Overhead overload; it uses the same estimate dictionary types as the direct overload and
        /// differs only in the item and item-result types.
        /// </summary>
        OverheadCostScheduleItemClipboardModel ToClipboardModel(
            Guid projectId,
            IOverheadCostScheduleItem costScheduleItem,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimateById,
            IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> itemResultsById,
            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateResultById
        );

        /// <summary>
        /// Takes an array of item ids and returns one schedule-level model, not a list of per-item
        /// models.
        /// </summary>
        DirectCostScheduleClipboardModel GetDirectCostScheduleItems(Guid projectId, Guid[] costScheduleItemIds);
        OverheadCostScheduleClipboardModel GetOverheadCostScheduleItems(Guid projectId, Guid[] costScheduleItemIds);
    }
}

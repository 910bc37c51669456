/*
 * Builds on IProjectModelDataProvider to supply cost schedule items of type TItem, constrained to
 * ICostScheduleItemDataModel, with enumeration, lookup by id, line insertion and a maximum
 * ancestry depth.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface ICostScheduleProvider<TItem> : IProjectModelDataProvider where TItem : ICostScheduleItemDataModel
    {
        IEnumerable<TItem> Items { get; }
        IReadOnlyDictionary<Guid, TItem> ItemsById { get; }
        IEnumerable<TItem> GetModelsForIds(IEnumerable<Guid> ids);
        TItem GetModelForId(Guid id);
        /// <summary>
        /// Takes how many items to add, the line number to insert at, and a calculation mode for
        /// them.
        /// </summary>
        void AddLine(int itemsToAdd, int insertAtLineNumber, CostEstimateCalculationMode mode);
        int MaximumAncestryDepth { get; }
    }
}

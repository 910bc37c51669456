/*
 * Schedule activity that nests further activities and carries dates, cost allocations keyed by
 * Guid and per-date nullable quantities. Reads go through get-only properties; changes go through
 * Move or a Set method, each taking the project and scenario ids, and each Set method returns a
 * value of the field's type.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IActivity : IHaveActivities, IGetPersisted, IHaveUniqueId, IHaveADateRange
    {
        int ActivityNumber { get; }
        string Name { get; }
        IDictionary<Guid, decimal> DirectCostAllocations { get; }
        IDictionary<Guid, decimal> OverheadCostAllocations { get; }
        string[] Predecessors { get; }
        ActivityType ActivityType { get; }
        Guid? CodeId { get; }
        IDictionary<DateTime, decimal?> Quantities { get; }

        int SetActivityNumber(Guid projectId, Guid scenarioId, int activityNumber);
        int SetUniqueId(Guid projectId, Guid scenarioId, int uniqueId);
        string SetName(Guid projectId, Guid scenarioId, string name);
        DateTime SetStartDate(Guid projectId, Guid scenarioId, DateTime startDate);
        DateTime SetFinishDate(Guid projectId, Guid scenarioId, DateTime finishDate);
        string[] SetPredecessors(Guid projectId, Guid scenarioId, string[] predecessors);
        decimal? SetQuantity(Guid projectId, Guid scenarioId, DateTime date, decimal? quantity);
        decimal?[] SetQuantities(Guid projectId, Guid scenarioId, DateTime[] dates, decimal?[] quantities);
        /// <summary>
        /// Takes an integer offset and, unlike the Set methods, returns nothing.
        /// </summary>
        void Move(Guid projectId, Guid scenarioId, int offset);
    }
}

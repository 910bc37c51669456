/*
 * Spread group entity: a name, description and unit, plus the ids of the direct cost schedules
 * assigned to it. The description and unit setters take a project id. The id list changes only
 * through an add call and a remove call that accepts ids that are not assigned.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate
{
    public interface ISpreadGroup : IEntity
    {
        string Name { get; }

        string Description { get; }

        string Unit { get; }

        IEnumerable<Guid> AssignedDirectCostScheduleIds { get; }

        void SetDescription(Guid projectId, string description);

        void SetUnit(Guid projectId, string unit);

        void AddDirectCostScheduleId(Guid directCostScheduleId);

        void RemoveDirectCostScheduleIdIfItIsAssigned(Guid directCostScheduleId);
    }
}

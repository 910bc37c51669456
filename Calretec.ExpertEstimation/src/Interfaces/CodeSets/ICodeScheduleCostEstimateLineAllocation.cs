/*
 * Pairs a schedule item id with an estimate line id, both read-only.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    public interface ICodeScheduleCostEstimateLineAllocation
    {
        Guid ScheduleItemId { get; }

        Guid EstimateLineId { get; }
    }
}

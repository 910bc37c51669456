/*
 * Usage tree node for an overhead cost estimate line. It passes the line's id, number, description
 * and quantity, the parent schedule line number and the schedule item node name to the base class,
 * and it keeps the overhead cost schedule item id it was given.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;

public sealed class OverheadCostEstimateLineNodeModel : CostEstimateLineNodeBaseModel
{
    public OverheadCostEstimateLineNodeModel(Guid costEstimateLineId, Guid parentId, string costEstimateLineDescription, decimal? costEstimateLineQuantity, int costEstimateLineNumber, int parentScheduleLineNumber, string scheduleItemNodeName, decimal? matrixItemRate, Guid overheadCostScheduleItemId)
        : base(costEstimateLineId, parentId, costEstimateLineNumber, costEstimateLineDescription, scheduleItemNodeName, matrixItemRate, costEstimateLineQuantity, parentScheduleLineNumber)
        => OverheadCostScheduleItemId = overheadCostScheduleItemId;

    public Guid OverheadCostScheduleItemId { get; }
}

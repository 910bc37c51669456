/*
 * Usage-tree node for a cost estimate line reached through a direct cost schedule item. It
 * forwards its values to the base in the base's parameter order and also keeps the id of that
 * schedule item.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages
{
    public sealed class DirectCostEstimateLineNodeModel : CostEstimateLineNodeBaseModel
    {
        public DirectCostEstimateLineNodeModel(Guid costEstimateLineId,
                                                Guid parentNodeId,
                                                string costEstimateLineDescription,
                                                decimal? costEstimateLineQuantity,
                                                int costEstimateLineNumber,
                                                int parentScheduleLineNumber,
                                                string scheduleItemNodeName,
                                                decimal? matrixItemRate,
                                                Guid directCostScheduleItemId) : base(
                                                                                    costEstimateLineId,
                                                                                    parentNodeId,
                                                                                    costEstimateLineNumber,
                                                                                    costEstimateLineDescription,
                                                                                    scheduleItemNodeName,
                                                                                    matrixItemRate,
                                                                                    costEstimateLineQuantity,
                                                                                    parentScheduleLineNumber)
        {
            // Kept apart from parentNodeId; the constructor does not require the two ids to match.
            DirectCostScheduleItemId = directCostScheduleItemId;
        }

        public Guid DirectCostScheduleItemId { get; }
    }
}

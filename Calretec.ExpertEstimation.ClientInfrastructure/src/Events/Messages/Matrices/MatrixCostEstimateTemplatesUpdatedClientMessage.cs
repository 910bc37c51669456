/*
 * Message naming one matrix and the ids of the cost estimate templates that were updated. Both are
 * read-only, and the array is kept as the reference passed in.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixCostEstimateTemplatesUpdatedClientMessage : ClientMessageBase
    {
        public MatrixCostEstimateTemplatesUpdatedClientMessage(
            Guid matrixId,
            Guid[] costEstimateTemplateIds)
        {
            MatrixId = matrixId;
            CostEstimateTemplateIds = costEstimateTemplateIds;
        }

        public Guid[] CostEstimateTemplateIds { get; }

        public Guid MatrixId { get; }
    }
}

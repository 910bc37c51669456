/*
 * Message naming a matrix and one of its items whose cost estimate template was updated. Unlike
 * MatrixId, MatrixItemId can be reassigned through its public setter.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemCostEstimateTemplateUpdatedClientMessage : ClientMessageBase
    {
        public MatrixItemCostEstimateTemplateUpdatedClientMessage(Guid matrixId, Guid matrixItemId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
        }

        public Guid MatrixId { get; }

        public Guid MatrixItemId { get; set; }
    }
}

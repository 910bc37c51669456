/*
 * Message identifying the cost estimate template whose quantity was updated, together with a
 * matrix id; both ids are read-only and set by the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixCostEstimateTemplateQuantityUpdatedClientMessage : ClientMessageBase
    {
        public MatrixCostEstimateTemplateQuantityUpdatedClientMessage(
            Guid matrixId,
            Guid costEstimateTemplateId)
        {
            MatrixId = matrixId;
            CostEstimateTemplateId = costEstimateTemplateId;
        }

        public Guid CostEstimateTemplateId { get; }

        public Guid MatrixId { get; }
    }
}

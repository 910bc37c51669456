/*
 * Message identifying which cost estimate template name changed within which matrix; both ids are
 * set in the constructor and are read-only.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixCostEstimateTemplateNameUpdatedClientMessage : ClientMessageBase
    {
        public MatrixCostEstimateTemplateNameUpdatedClientMessage(Guid matrixId, Guid costEstimateTemplateId)
        {
            MatrixId = matrixId;
            CostEstimateTemplateId = costEstimateTemplateId;
        }

        public Guid CostEstimateTemplateId { get; }

        public Guid MatrixId { get; }
    }
}

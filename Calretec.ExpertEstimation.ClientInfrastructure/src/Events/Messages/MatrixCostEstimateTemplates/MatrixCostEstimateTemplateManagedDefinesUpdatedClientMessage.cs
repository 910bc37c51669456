/*
 * Message carrying the managed defines for one cost estimate template within one matrix, as a
 * ManagedDefineListDto together with the matrix and template ids. All three are read-only and set
 * once in the constructor, and the DTO is held by reference.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixCostEstimateTemplates
{
    public class MatrixCostEstimateTemplateManagedDefinesUpdatedClientMessage : ClientMessageBase
    {
        public Guid MatrixId { get; }

        public Guid CostEstimateTemplateId { get; }

        public ManagedDefineListDto ManagedDefines { get; }

        public MatrixCostEstimateTemplateManagedDefinesUpdatedClientMessage(
            Guid matrixId,
            Guid costEstimateTemplateId,
            ManagedDefineListDto managedDefines)
        {
            MatrixId = matrixId;
            CostEstimateTemplateId = costEstimateTemplateId;
            ManagedDefines = managedDefines;
        }
    }
}

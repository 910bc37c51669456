/*
 * Message pairing a cost estimate template id with a display description built from a matrix item
 * name and its vertical and horizontal values.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixCostEstimateTemplateDescriptionChangedClientMessage : ClientMessageBase
    {
        public Guid CostEstimateTemplateId { get; private set; }

        public string Description { get; private set; }

        public MatrixCostEstimateTemplateDescriptionChangedClientMessage(Guid costEstimateTemplateId, string matrixItemName, int vertical, int horizontal)
        {
            CostEstimateTemplateId = costEstimateTemplateId;
            // For example, the name "Wall" with vertical 2 and horizontal 3 gives "Wall (V: 2, H:
            // 3)", and a null name formats as empty.
            Description = string.Format("{0} (V: {1}, H: {2})", matrixItemName, vertical, horizontal);
        }
    }
}

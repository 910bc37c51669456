/*
 * Declares edits to the items of one matrix: renaming, changing the vertical or horizontal
 * position, cost estimate templates, attribute values and fields.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IMatrixItemUpdateDomainService
    {
        /// <summary>
        /// Identifies the item by its old name rather than by a location or an id.
        /// </summary>
        UpdateMatrixItemNameResponse UpdateName(Guid projectId, int clientId, Guid matrixId, string oldMatrixItemName, string newMatrixItemName);
        /// <summary>
        /// Finds the item by a MatrixItemLocation and sets one new integer coordinate.
        /// UpdateHorizontal does the same for the other axis.
        /// </summary>
        UpdateMatrixItemVerticalResponse UpdateVertical(Guid projectId, int clientId, Guid matrixId, MatrixItemLocation location, int newVertical);
        UpdateMatrixItemHorizontalResponse UpdateHorizontal(Guid projectId, int clientId, Guid matrixId, MatrixItemLocation location, int newHorizontal);
        UpdateMatrixItemCostEstimateTemplateResponse UpdateCostEstimateTemplate(Guid projectId, Guid matrixId, List<UpdateMatrixCostEstimateTemplateDto> updateRequests);
        UpdateMatrixAttributeResponse UpdateAttributeValue(Guid projectId, int clientId, Guid matrixId, List<MatrixAttributeUpdateRequestDto> updateRequests);
        UpdateMatrixItemFieldsResponse UpdateFields(Calretec.ExpertEstimation.Dtos.RequestBase<UpdateMatrixItemFieldsRequest> request);
    }
}

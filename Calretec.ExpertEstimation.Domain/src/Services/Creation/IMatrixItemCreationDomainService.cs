/*
 * Creates matrix items in a project: one at a vertical and horizontal position with a template
 * name, a bulk range from a dto, items pasted from the clipboard, and re-inserted items.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IMatrixItemCreationDomainService
    {
        /// <summary>
        /// vertical and horizontal are plain ints; the signature sets no range on them.
        /// </summary>
        AddMatrixItemResponse Create(
            Guid projectId,
            Guid matrixId,
            string templateName,
            int vertical,
            int horizontal,
            CostEstimateCalculationMode defaultEstimateMode
        );

        AddMatrixItemsResponse Create(Guid projectId, AddBulkMatrixItemsDto itemCreationRange);

        /// <summary>
        /// Paste-and-update returns a response object, while the plain paste below returns
        /// MatrixItem entities directly.
        /// </summary>
        PasteMatrixItemResponse PasteAndUpdateMatrixItemsFromClipboard(
            Guid projectId,
            int clientId,
            Guid matrixId,
            List<MatrixItemPasteRequest> requests
        );

        MatrixItem[] PasteMatrixItemsFromClipboard(
            Guid projectId,
            Guid matrixId,
            IList<MatrixItemClipboardModel> items
        );

        ReInsertMatrixItemsResponse ReInsert(Guid projectId, Guid matrixId, IEnumerable<MatrixItemReInsertModel> reInsertModels);
    }
}

/*
 * Converts a matrix item, with its grid position, template link and attribute values, to a
 * re-insert model and back. Attribute values travel as a dictionary from attribute id to decimal
 * value. On import the item is added by name, coordinates and template id, and each stored value
 * is then set on it. This is why MatrixReInsertDomainService restores attributes and templates
 * before items.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public class MatrixItemReInsertDomainService : DomainService, IMatrixItemReInsertDomainService
    {
        public MatrixItemReInsertModel ToReInsertModel(MatrixItem matrixItem)
        {
            var model = new MatrixItemReInsertModel
            {
                Id = matrixItem.Id,
                MatrixItemName = matrixItem.MatrixItemName,
                Vertical = matrixItem.Location.Vertical,
                Horizontal = matrixItem.Location.Horizontal,
                MatrixCostEstimateTemplateId = matrixItem.MatrixCostEstimateTemplateId,
                Attributes = new Dictionary<Guid, decimal>()
            };
            
            // Attributes starts as an empty dictionary in the initializer so that AddRange can
            // fill it from the item's current attribute values.
            model.Attributes.AddRange(matrixItem.GetAttributes());
            return model;
        }

        public MatrixItem FromReInsertModel(Guid projectId, IMatrix matrix, MatrixItemReInsertModel model)
        {
            // Unlike attributes and templates, the model's Id is not passed here, so the item
            // keeps no link to its exported id.
            var matrixItem = matrix.AddItem(projectId, model.MatrixItemName, model.Vertical, model.Horizontal,
                model.MatrixCostEstimateTemplateId);

            model.Attributes.ForEach(attribute =>
            {
                // Each value is set by attribute id along with the matrix id.
                matrixItem.SetAttributeValue(projectId, matrix.Id, attribute.Key, attribute.Value);
            });

            return matrixItem;
        }
    }
}

/*
 * Converts a matrix's cost estimate templates to re-insert models and back. Export copies the id,
 * name and quantity, and translates the cost estimate only when one is present. Import reinserts
 * each model into the matrix under its original id. Each name is passed through ToUniqueString
 * against the names already in the matrix and those inserted earlier in the same call, ignoring
 * case under the current culture. For every restored cost estimate, a fact listing its lines is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public class MatrixCostEstimateTemplateReInsertDomainService : DomainService, IMatrixCostEstimateTemplateReInsertDomainService
    {
        public MatrixCostEstimateTemplateReInsertModel ToReInsertModel(MatrixCostEstimateTemplate matrixCostEstimateTemplate)
        {
            return new MatrixCostEstimateTemplateReInsertModel
            {
                Id = matrixCostEstimateTemplate.Id, Name = matrixCostEstimateTemplate.Name,
                Quantity = matrixCostEstimateTemplate.Quantity,
                
                CostEstimate = matrixCostEstimateTemplate.CostEstimate != null ?
                      CostEstimateTranslation.ToReinsertModel(matrixCostEstimateTemplate.CostEstimate) : null
            };
        }

        public MatrixCostEstimateTemplate[] FromReInsertModels(System.Guid projectId, IMatrix matrix, IEnumerable<MatrixCostEstimateTemplateReInsertModel> models)
        {
            // The current names are copied into a list so the loop below can append to it, and
            // later models are then checked against templates inserted earlier in this call.
            var existingTemplateNames = matrix.MatrixCostEstimateTemplateList.Items.Select(i => i.Name).ToList();

            // The caller in MatrixReInsertDomainService ignores the returned array, so the ToArray
            // at the end is what makes this lazy Select run and perform the inserts.
            return models.Select(model =>
            {
                var costEstimate = model.CostEstimate != null
                    ? CostEstimateTranslation.FromReinsertModel(model.CostEstimate)
                    : null;

                var templateName = model.Name.ToUniqueString(existingTemplateNames,
                    StringComparison.CurrentCultureIgnoreCase);
                
                var template = matrix.ReInsertTemplate(projectId, model.Id, templateName, model.Quantity, 
                    costEstimate);

                if (costEstimate != null)
                {
                    // This is raised only when a cost estimate was restored, and only after the
                    // template holding it has been inserted into the matrix.
                    DomainFacts.Raise(new CostEstimateLinesAdded(projectId, costEstimate.Lines.ToArray()));
                }

                // The name the inserted template actually carries is recorded, not the model's
                // name, so the next model is compared with what is really in the matrix.
                existingTemplateNames.Add(template.Name);

                return template;
            }).ToArray();
        }
    }
}

/*
 * Shared helpers for services that change matrix items: finding a cost estimate template on a
 * matrix by name, renaming an item, and pointing an item at a named template. TryUpdateName
 * applies its checks in a fixed order (missing item, blank name, name already taken, item
 * referenced in the project). It calls SetName only after every check passes, and it reports
 * failure through errorMessage instead of throwing. UpdateCostEstimateTemplate reuses the template
 * lookup and leaves the item unchanged when the name is blank or matches no template.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Bases
{
    public abstract class MatrixItemDomainServiceBase : DomainServiceThatWritesAggregates
    {
        protected MatrixItemDomainServiceBase(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        protected static MatrixCostEstimateTemplate GetMatrixCostEstimateTemplate(IMatrix matrix,
            string matrixCostEstimateTemplateName)
        {
            // Names match ignoring case under the current culture. No match gives null, and
            // SingleOrDefault throws InvalidOperationException if two templates match.
            return matrix.MatrixCostEstimateTemplateList.Items.SingleOrDefault(
                item => string.Equals(item.Name, matrixCostEstimateTemplateName, StringComparison.CurrentCultureIgnoreCase));
        }

        protected bool TryUpdateName(Guid projectId, int clientId, IMatrix matrix, MatrixItem matrixItem, string newMatrixItemName,
            out string errorMessage)
        {
            if (matrixItem == null)
            {
                errorMessage = "A matrix item with the existing name could not be found.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(newMatrixItemName))
            {
                // A blank name and a referenced item both raise MatrixItemNameChanged with the
                // item's current, unchanged name before returning false.
                DomainFacts.Raise(new MatrixItemNameChanged(projectId, clientId, matrix.Id,
                                                            matrixItem.Id, matrixItem.MatrixItemName));

                errorMessage = "The matrix item name cannot be blank.";
                return false;
            }

            // This comparison is exact and case-sensitive, and it includes the item itself, so
            // renaming an item to its current name fails here.
            if (matrix.MatrixItemList.Items.Any(mi => mi.MatrixItemName == newMatrixItemName))
            {
                errorMessage = "A matrix item with the new name already exists.";
                return false;
            }

            var areBeingReferencedCheck = new AreBeingReferencedCheck(projectId, matrix.Name, new[] { matrixItem });
            DomainChecks.Check(areBeingReferencedCheck);

            // The check fills MatrixItemsBeingReferenced while it runs, so this is read only after
            // DomainChecks.Check has returned.
            if (areBeingReferencedCheck.MatrixItemsBeingReferenced.Any())
            {
                DomainFacts.Raise(new MatrixItemNameChanged(projectId, clientId, matrix.Id,
                                                            matrixItem.Id, matrixItem.MatrixItemName));

                errorMessage = "The matrix item could not be renamed as it is being referenced within the project.";
                return false;
            }

            matrixItem.SetName(projectId, matrix.Id, newMatrixItemName);

            errorMessage = string.Empty;
            return true;
        }

        protected void UpdateCostEstimateTemplate(Guid projectId, IMatrix matrix, string matrixCostEstimateTemplateName,
            MatrixItem matrixItem)
        {
            // With no name the item keeps its template, and a name that matches no template is
            // ignored without an error.
            if (matrixCostEstimateTemplateName.IsNotNullOrWhiteSpace())
            {
                var matrixCostEstimateTemplate = GetMatrixCostEstimateTemplate(matrix, matrixCostEstimateTemplateName);

                if (matrixCostEstimateTemplate != null)
                {
                    matrixItem.SetCostEstimateTemplateId(projectId, matrixCostEstimateTemplate.Id);
                }
            }
        }
    }
}

/*
 * Checks a pasted matrix item clipboard model against an existing MatrixItem, handing each field
 * pair with a label to the inherited CompareInternal. Vertical and horizontal location are always
 * compared, while name and cost estimate template are compared only when the clipboard gives a
 * non-blank value. The template is compared by name, so the item's template id is first resolved
 * through the template lookup passed to the constructor. Attributes are matched by name through
 * the attribute lookup to find their id.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.EquivalenceComparers
{
    public class MatrixItemClipboardComparer : ObjectComparer<MatrixItemClipboardModel, MatrixItem>
    {
        private readonly IEnumerable<MatrixCostEstimateTemplate> _costEstimateTemplateLookup;
        private readonly IEnumerable<MatrixAttribute> _matrixAttributeLookup;

        public MatrixItemClipboardComparer(
            IEnumerable<MatrixCostEstimateTemplate> costEstimateTemplateLookup,
            IEnumerable<MatrixAttribute> matrixAttributeLookup
            )
        {
            _costEstimateTemplateLookup = costEstimateTemplateLookup;
            _matrixAttributeLookup = matrixAttributeLookup;
        }

        public override void Compare(MatrixItemClipboardModel comparison, MatrixItem control)
        {
            CompareInternal("Vertical", comparison.Vertical, control.Location.Vertical, true);
            CompareInternal("Horizontal", comparison.Horizontal, control.Location.Horizontal, true);
            if (comparison.Name.IsNotNullOrWhiteSpace())
            {
                CompareInternal("Name", comparison.Name, control.MatrixItemName, true);
            }

            if (comparison.MatrixCostEstimateTemplateName.IsNotNullOrWhiteSpace())
            {
                CompareInternal("Cost Estimate Template", comparison.MatrixCostEstimateTemplateName, GetCostEstimateTemplateName(control.MatrixCostEstimateTemplateId), true);
            }

            foreach (var attribute in comparison.Attributes)
            {
                // Attribute names match ignoring case under the current culture. A clipboard
                // attribute is compared only when the item already holds a value under the matched
                // attribute's id.
                var matrixAttribute = _matrixAttributeLookup.FirstOrDefault(item => string.Equals(item.Name, attribute.Key, StringComparison.CurrentCultureIgnoreCase));

                if (control.Attributes.TryGetValue(matrixAttribute!.Id, out var val))
                {
                    CompareInternal(attribute.Key, attribute.Value, val, true);
                }
            }            
        }

        /// <summary>
        /// Resolves a template name by id. SingleOrDefault throws if two templates share the id,
        /// and a missing template raises ExpertEstimationException rather than returning null.
        /// </summary>
        private string GetCostEstimateTemplateName(Guid matrixCostEstimateTemplateId)
        {
            var costEstimateTemplate = _costEstimateTemplateLookup.SingleOrDefault(item => item.Id == matrixCostEstimateTemplateId);
            if (costEstimateTemplate == null)
            {
                throw new ExpertEstimationException($"Unable to find MatrixCostEstimateTemplate with Id {matrixCostEstimateTemplateId}");
            }
            return costEstimateTemplate.Name;
        }
    }
}

/*
 * Reports that a project needs this feature when any resource has a non-empty XlLink; a link made
 * only of whitespace still counts.
 */
using Calretec.ExpertEstimation.Import.Model;

using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class ResourceBaseRateExcelLinksFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.Resources.Any(r => !string.IsNullOrEmpty(r.XlLink));
        }

        public string ValidationMessage => "Resource Base Rates with Excel Links";
    }
}

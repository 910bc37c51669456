/*
 * Flags a project as needing this feature when any resource has a non-empty XlSell value; an empty
 * resource list gives false, and null and empty strings both count as no link.
 */
using System.Linq;
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class ResourceSellRateExcelLinksFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.Resources.Any(r => !string.IsNullOrEmpty(r.XlSell));
        }

        public string ValidationMessage => "Resource Sell Rates with Excel Links";
    }
}

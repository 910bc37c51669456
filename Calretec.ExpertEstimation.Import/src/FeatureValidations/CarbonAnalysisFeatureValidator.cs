/*
 * Reports that a project needs carbon analysis when any resource has a non-zero CarbonCr or
 * CarbonDb; a project with no resources never needs it.
 */
using Calretec.ExpertEstimation.Import.Model;

using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class CarbonAnalysisFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.Resources.Any(r => r.CarbonCr != 0.0m || r.CarbonDb != 0.0m);
        }

        public string ValidationMessage => "Carbon analysis";
    }
}

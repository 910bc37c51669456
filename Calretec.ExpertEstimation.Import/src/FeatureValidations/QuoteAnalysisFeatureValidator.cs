/*
 * Reports that a project needs subcontractor analysis when any of its comparisons has CmpType 1;
 * other comparison types do not count.
 */
using Calretec.ExpertEstimation.Import.Model;

using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class QuoteAnalysisFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.Comparisons.Any(comp => comp.CmpType == 1);
        }

        public string ValidationMessage => "Subcontractor Analysis";
    }
}

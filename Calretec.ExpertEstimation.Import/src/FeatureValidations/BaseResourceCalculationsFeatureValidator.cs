/*
 * Reports that a project needs base resource calculations when any resource whose ResType is not
 * G, L or P has a ResCalc that is not an empty array.
 */
using Calretec.ExpertEstimation.Import.Model;

using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class BaseResourceCalculationsFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.Resources.Any(r => r.ResType != @"G" && r.ResType != @"L" && r.ResType != @"P" && !r.ResCalc.RepresentsAnEmptyArray());
        }

        public string ValidationMessage => "Base Resource Calculations (Material, Subcontract)";
    }
}

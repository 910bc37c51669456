/*
 * Flags a project when any schedule item has a nonzero SellRateRoundingOverride; zero means no
 * override, so a project with no items or all zeros gives false.
 */
using System.Linq;
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class SellRateRoundingOverrideFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.ScheduleItems.Any(r => r.SellRateRoundingOverride != 0);
        }

        public string ValidationMessage => "Sell rate rounding override";
    }
}

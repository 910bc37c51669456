/*
 * Reports that a project needs extra margin when any schedule item has a non-zero ExtraMar; a
 * project with no schedule items never needs it.
 */
using Calretec.ExpertEstimation.Import.Model;

using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class ExtraMarginFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.ScheduleItems.Any(r => r.ExtraMar != decimal.Zero);
        }

        public string ValidationMessage => "Extra margin";
    }
}

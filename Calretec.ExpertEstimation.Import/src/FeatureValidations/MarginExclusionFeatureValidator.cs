/*
 * Reports that a project needs margin exclusion as soon as any schedule item has MargExcl set to
 * true.
 */
using Calretec.ExpertEstimation.Import.Model;

using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class MarginExclusionFeatureValidator : IValidateFeature
    {
        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.ScheduleItems.Any(r => r.MargExcl);
        }

        public string ValidationMessage => "Margin exclusion";
    }
}

/*
 * Reports that a project needs this mode when any schedule item's DjcMode is in the mode list,
 * which here holds only 5.
 */
using Calretec.ExpertEstimation.Import.Model;

using System.Linq;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public class EstimateModeFeatureValidator : IValidateFeature
    {
        private readonly int[] _modes = [5]; // SNI

        public bool DoesProjectRequireFeature(IVOProject project)
        {
            return project.ScheduleItems.Any(r => _modes.Contains(r.DjcMode));
        }

        public string ValidationMessage => "S&I Mode";
    }
}

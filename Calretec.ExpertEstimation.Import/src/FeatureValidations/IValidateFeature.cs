/*
 * Contract for checks that tell whether a project uses a given feature, with a message naming that
 * feature.
 */
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.FeatureValidations
{
    public interface IValidateFeature
    {
        bool DoesProjectRequireFeature(IVOProject project);

        string ValidationMessage { get; }
    }
}

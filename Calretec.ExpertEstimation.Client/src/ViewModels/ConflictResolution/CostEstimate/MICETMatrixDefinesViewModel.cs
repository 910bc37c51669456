/*
 * Builds one matrix-define resolution for each conflicted define in the cost-estimate decision and
 * exposes them as Items for the tab. Resolutions are cached by the define's reference name, and
 * each carries a single "Value" difference. Each one also gets a callback that writes the chosen
 * decision back into the dictionary entry it came from.
 */
using System.Collections.Generic;
using System.Globalization;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    public class MICETMatrixDefinesViewModel : ResolutionTabCommonBaseViewModel<string, Resolution<MatrixDefineResolutionDecision>, CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        private readonly IClientEventBroker _eventBroker;

        public MICETMatrixDefinesViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<MatrixDefineResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.MICETMatrixDefines.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            Decision.ConflictedCostEstimateMatrixDefines.ForEach(
                define =>
                {
                    // The callback captures define.Key, so a choice made on the resolution
                    // replaces that define's value in ConflictedCostEstimateMatrixDefines.
                    GetResolutionFor(define.Key, define.Value).ApplyChanges.Add(x =>
                      {
                          Decision.ConflictedCostEstimateMatrixDefines[define.Key] = x;
                      });
                });
        }

        private Resolution<MatrixDefineResolutionDecision> GetResolutionFor(GlobalDefineResolutionDto dto, MatrixDefineResolutionDecision? decision)
        {
            var name = dto.Reference.Name;
            // The cache is keyed by name. If two defines share a reference name, the first one's
            // resolution and difference are reused, and both callbacks attach to it.
            if (!Resolutions.ContainsKey(name))
            {
                var resolution = new Resolution<MatrixDefineResolutionDecision>(decision, _eventBroker);

                // Both sides are formatted with the invariant culture, so a value of 1.5 shows as
                // "1.5" whatever the user's locale.
                resolution.Differences.Add(new Utils.Difference
                {
                    Parameter = "Value",
                    Existing = dto.ExistingGlobalDefineValue.ToString(CultureInfo.InvariantCulture),
                    New = dto.Reference.Value.ToString(CultureInfo.InvariantCulture)
                });

                Resolutions[name] = resolution;
            }

            return Resolutions[name];
        }
    }
}

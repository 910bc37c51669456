/*
 * Turns each mode conflict in the cost-estimate decision into a Resolution<ModeDecision> listed in
 * Items. Entries whose existing-side text is empty or whitespace are skipped. The rest are cached
 * by clipboard model and given a callback that stores the chosen decision back under the same key
 * in ModeDecision.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    public class ModeViewModel : ResolutionTabCommonBaseViewModel<ModeInfo, Resolution<ModeDecision>, CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        private readonly IClientEventBroker _eventBroker;

        public ModeViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<ModeDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.Mode.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            Decision.ModeDecision.ForEach(
                mode =>
                {
                    // With no existing text there is nothing to compare, so no resolution is built
                    // and the entry keeps its current decision.
                    if (mode.Key.ExistingDifferences.IsNullOrWhiteSpace())
                    {
                        return;
                    }

                    GetResolutionFor(mode.Key, mode.Value).ApplyChanges.Add(x =>
                    {
                        Decision.ModeDecision[mode.Key] = x;
                    });
                });
        }

        private Resolution<ModeDecision> GetResolutionFor(DifferenceResult<ModeInfo> key, ModeDecision? decision)
        {
            // The cache is keyed by ClipboardModel, so a later pass reuses the resolution and its
            // first decision. The difference rows come from DifferenceGenerator comparing the
            // existing and new text.
            if (!Resolutions.ContainsKey(key.ClipboardModel))
            {
                var resolution = new Resolution<ModeDecision>(decision, _eventBroker,
                    DifferenceGenerator.Get(key.ExistingDifferences, key.NewDifferences, true));
                Resolutions[key.ClipboardModel] = resolution;
            }

            return Resolutions[key.ClipboardModel];
        }
    }
}

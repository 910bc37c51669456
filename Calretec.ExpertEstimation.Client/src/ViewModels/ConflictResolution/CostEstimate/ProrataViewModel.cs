/*
 * Turns each prorata conflict in the cost-estimate decision into a Resolution<ProrataDecision>
 * listed in Items. Entries with empty or whitespace existing-side text are skipped. The rest are
 * cached by clipboard model and given a callback that stores the chosen decision back under the
 * same key in ProrataDecision.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    public class ProrataViewModel : ResolutionTabCommonBaseViewModel<ProrataInfo, Resolution<ProrataDecision>, CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        private readonly IClientEventBroker _eventBroker;

        public ProrataViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<ProrataDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.Prorata.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            Decision.ProrataDecision.ForEach(
                prorata =>
                {
                    // With no existing text there is nothing to compare, so no resolution is built
                    // and the entry keeps its current decision.
                    if (prorata.Key.ExistingDifferences.IsNullOrWhiteSpace())
                    {
                        return;
                    }

                    GetResolutionFor(prorata.Key, prorata.Value).ApplyChanges.Add(x =>
                    {
                        Decision.ProrataDecision[prorata.Key] = x;
                    });
                });
        }

        private Resolution<ProrataDecision> GetResolutionFor(DifferenceResult<ProrataInfo> key, ProrataDecision? decision)
        {
            // The cache is keyed by ClipboardModel, so repeated updates reuse the resolution and
            // its first decision. The difference rows come from DifferenceGenerator comparing the
            // existing and new text.
            if (!Resolutions.ContainsKey(key.ClipboardModel))
            {
                var resolution = new Resolution<ProrataDecision>(decision, _eventBroker, DifferenceGenerator.Get(key.ExistingDifferences, key.NewDifferences, true));
                Resolutions[key.ClipboardModel] = resolution;
            }

            return Resolutions[key.ClipboardModel];
        }
    }
}

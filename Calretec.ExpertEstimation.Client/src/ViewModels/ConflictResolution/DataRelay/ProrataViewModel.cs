/*
 * Builds the prorata conflict tab for data relay decisions and reuses the cost estimate prorata
 * view. Each entry in Decision.ProrataDecision that has existing differences becomes a resolution
 * keyed by its clipboard model. Its differences come from DifferenceGenerator, and its callback
 * stores the chosen ProrataDecision back under the same key.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay
{
    [UseView(typeof(CostEstimate.ProrataViewModel))]
    public class ProrataViewModel :
        ResolutionTabCommonBaseViewModel<ProrataInfo, Resolution<ProrataDecision>, DataRelayConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>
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
            Decision.ProrataDecision.ForEach(prorata =>
            {
                // Entries whose existing-difference text is null, empty or whitespace are skipped,
                // so they get no row and their decision is never overwritten.
                if (prorata.Key.ExistingDifferences.IsNullOrWhiteSpace())
                {
                    return;
                }
                var resolution = GetResolutionFor(prorata.Key, prorata.Value);
                resolution.ApplyChanges.Add(x => Decision.ProrataDecision[prorata.Key] = x);
            });
        }

        private Resolution<ProrataDecision> GetResolutionFor(DifferenceResult<ProrataInfo> key, ProrataDecision? decision)
        {
            // The key is ClipboardModel, not the whole difference result, so entries sharing a
            // model reuse the first resolution and its differences. Each entry still adds its own
            // write-back.
            if (!Resolutions.ContainsKey(key.ClipboardModel))
            {
                var resolution = new Resolution<ProrataDecision>(decision, _eventBroker, DifferenceGenerator.Get(key.ExistingDifferences, key.NewDifferences));
                Resolutions[key.ClipboardModel] = resolution;
            }

            return Resolutions[key.ClipboardModel];
        }
    }
}

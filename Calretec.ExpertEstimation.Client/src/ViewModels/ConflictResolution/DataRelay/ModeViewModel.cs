/*
 * Builds the mode conflict tab for data relay decisions and reuses the cost estimate mode view.
 * Each entry in Decision.ModeDecision that has existing differences becomes a resolution keyed by
 * its clipboard model. Its differences come from DifferenceGenerator, and its callback stores the
 * chosen ModeDecision back under the same key.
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
    [UseView(typeof(CostEstimate.ModeViewModel))]
    public class ModeViewModel :
        ResolutionTabCommonBaseViewModel<ModeInfo, Resolution<ModeDecision>, DataRelayConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>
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
            Decision.ModeDecision.ForEach(mode =>
            {
                // Entries whose existing-difference text is null, empty or whitespace are skipped,
                // so they get no row and their decision is never overwritten.
                if (mode.Key.ExistingDifferences.IsNullOrWhiteSpace())
                {
                    return;
                }
                var resolution = GetResolutionFor(mode.Key, mode.Value);
                resolution.ApplyChanges.Add(x => Decision.ModeDecision[mode.Key] = x);
            });
        }

        private Resolution<ModeDecision> GetResolutionFor(DifferenceResult<ModeInfo> key, ModeDecision? decision)
        {
            // The key is ClipboardModel, not the whole difference result, so entries sharing a
            // model reuse the first resolution and its differences. Each entry still adds its own
            // write-back.
            if (!Resolutions.ContainsKey(key.ClipboardModel))
            {
                var resolution = new Resolution<ModeDecision>(decision, _eventBroker, DifferenceGenerator.Get(key.ExistingDifferences, key.NewDifferences));
                Resolutions[key.ClipboardModel] = resolution;
            }

            return Resolutions[key.ClipboardModel];
        }
    }
}

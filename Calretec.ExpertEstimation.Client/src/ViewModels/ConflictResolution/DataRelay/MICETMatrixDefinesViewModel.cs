/*
 * Builds the matrix define conflict tab for data relay decisions. Each conflicted cost estimate
 * matrix define becomes a resolution, keyed by reference name, that shows its existing and
 * incoming values. Choosing a decision writes it back into
 * Decision.ConflictedCostEstimateMatrixDefines through the callback added in UpdateResolutions.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using System.Globalization;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay
{
    public class MICETMatrixDefinesViewModel :
        ResolutionTabCommonBaseViewModel<string, Resolution<MatrixDefineResolutionDecision>, DataRelayConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>
    {
        private readonly IClientEventBroker _clientEventBroker;

        public MICETMatrixDefinesViewModel(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Exposes the resolutions to the view in the dictionary's enumeration order.
        /// </summary>
        public IEnumerable<Resolution<MatrixDefineResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.MICETMatrixDefines.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            // Resolutions are keyed by reference name, so two defines with the same name share one
            // resolution. Both still add their own write-back callback to it.
            Decision.ConflictedCostEstimateMatrixDefines.ForEach(define =>
            {
                var resolution = GetResolutionFor(define.Key, define.Value);
                resolution.ApplyChanges.Add(x => Decision.ConflictedCostEstimateMatrixDefines[define.Key] = x);
            });
        }

        private Resolution<MatrixDefineResolutionDecision> GetResolutionFor(GlobalDefineResolutionDto dto, MatrixDefineResolutionDecision? decision)
        {
            var reference = dto.Reference.Name;
            // A resolution is created only on first sight of a name; later defines with that name
            // reuse it, along with its difference from the first define.
            if (!Resolutions.ContainsKey(reference))
            {
                var resolution = new Resolution<MatrixDefineResolutionDecision>(decision, _clientEventBroker);
                // Both values are formatted with the invariant culture, so the text shown does not
                // depend on the user's regional settings.
                resolution.Differences.Add(new Difference
                {
                    Parameter = "Value",
                    Existing = dto.ExistingGlobalDefineValue.ToString(CultureInfo.InvariantCulture),
                    New = dto.Reference.Value.ToString(CultureInfo.InvariantCulture)
                });
                Resolutions[reference] = resolution;
            }

            return Resolutions[reference];
        }
    }
}

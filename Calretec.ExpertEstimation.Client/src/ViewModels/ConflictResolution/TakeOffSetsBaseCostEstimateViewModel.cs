/*
 * Builds take-off set rows from the paste's ConflictedTakeOffSets and from the TakeOffs of each
 * dependency-tree resource that is not ignored. A resource with no decision is judged by the
 * default decision. Rows are keyed by the existing set's name, and each is seeded with the
 * nullable decision stored against its key. A row left null writes nothing back, because
 * Resolution.Apply skips an empty decision. The base Refresh clears the rows first, so changing a
 * resource's decision and refreshing adds or drops that resource's sets.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Take-off sets tab: one row per pasted take-off set whose name or reference the project
    /// already uses, keyed by the existing set's name.
    /// </summary>
    public abstract class TakeOffSetsBaseCostEstimateViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<TakeOffSetResolutionDecision>, TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected TakeOffSetsBaseCostEstimateViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<TakeOffSetResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.TakeOffSets.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            AddRows(Decision.ConflictedTakeOffSets);
            foreach (var resource in Decision.DependencyTree.Values)
            {
                // An ignored resource's take-off sets will not be pasted, so they get no row.
                if ((resource.Resolution ?? Decision.DefaultResourceDecision) != ResourceResolutionDecision.IgnorePasted)
                {
                    AddRows(resource.TakeOffs);
                }
            }
        }

        private void AddRows(Dictionary<TakeOffSetResolutionDto, TakeOffSetResolutionDecision?> takeOffSets)
        {
            foreach (var takeOffSet in takeOffSets)
            {
                var key = takeOffSet.Key;
                // Pasted sets that clash with the same existing set, for example one at top level
                // and one under a resource, both named "Walls" on the existing side, share one
                // row.
                if (!Resolutions.TryGetValue(key.ExistingName, out var resolution))
                {
                    resolution = new Resolution<TakeOffSetResolutionDecision>(takeOffSet.Value, _eventBroker,
                        DifferenceGenerator.Get(key.ExistingTemplateDifferences, key.NewTemplateDifferences));
                    Resolutions[key.ExistingName] = resolution;
                }

                // The writer captures the dictionary and the key, so the choice is stored back
                // under the same DTO key it was read from.
                resolution.ApplyChanges.Add(x => takeOffSets[key] = x);
            }
        }
    }
}

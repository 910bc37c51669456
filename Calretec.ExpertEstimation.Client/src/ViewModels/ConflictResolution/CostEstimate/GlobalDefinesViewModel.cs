/*
 * Connects global-define conflicts to write-back actions for cost estimates. For each conflicted
 * item global, it fetches a resolution and registers a callback that stores the chosen value under
 * the same key. For each matrix grouping, only templates that are kept contribute their global
 * defines, each with a callback that writes into the nested template dictionary. The base update
 * runs afterwards.
 */
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;

using static Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixTemplateResolutionDecision;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    [UseView(typeof(Resource.GlobalDefinesViewModel))]
    public class GlobalDefinesViewModel : GlobalDefinesBaseViewModel<CostEstimateConflictResolutionDecisions>
    {
        public GlobalDefinesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }

        protected override void UpdateResolutions()
        {
            this.Decision.ConflictedItemGlobals.ForEach(g =>
                {
                    // When invoked, the callback re-indexes the dictionary by key, so the chosen
                    // value replaces that entry.
                    this.GetResolutionFor(g.Key, this.Decision.ConflictedItemGlobals[g.Key]).ApplyChanges.Add(x => { this.Decision.ConflictedItemGlobals[g.Key] = x; });
                });

            this.Decision.MatrixCollectionOfTemplateDepedencyTree.ForEach(matrixGrouping =>
            {
                // A template counts as kept if it has no conflict, or if its resolution is
                // KeepBothItems. A null resolution falls back to `DefaultMatrixTemplateDecision`:
                // with that default set to KeepBothItems, an unresolved conflicting template is
                // included.
                matrixGrouping.Value.Where(i => !i.Value.HasConflicts || i.Value.Resolution.GetValueOrDefault(this.Decision.DefaultMatrixTemplateDecision) == MatrixTemplateResolutionDecision.KeepBothItems)
                    .ForEach(t =>
                    {
                        t.Value.GlobalDefines.ForEach(g =>
                        {
                            this.GetResolutionFor(g.Key, this.Decision.MatrixCollectionOfTemplateDepedencyTree[matrixGrouping.Key][t.Key].GlobalDefines[g.Key])
                                .ApplyChanges.Add(x =>
                                {
                                    this.Decision.MatrixCollectionOfTemplateDepedencyTree[matrixGrouping.Key][t.Key].GlobalDefines[g.Key] = x;
                                });
                        });
                    });
            });

            // Runs after all callbacks are registered.
            base.UpdateResolutions();
        }


    }
}

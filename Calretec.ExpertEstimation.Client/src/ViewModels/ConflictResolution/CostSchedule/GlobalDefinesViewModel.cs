/*
 * Turns global define conflicts in cost schedule decisions into resolution rows. There is one row
 * for each conflicted item global, plus rows for the global defines of matrix templates that will
 * be kept. Each row gets a callback that writes the chosen value back to the dictionary entry it
 * came from, and then the base class runs its own update.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(Resource.GlobalDefinesViewModel))]
    public class GlobalDefinesViewModel : GlobalDefinesBaseViewModel<CostScheduleConflictResolutionDecisions>, IAmAConflictResolutionViewModel<CostScheduleConflictResolutionDecisions>
    {
        public GlobalDefinesViewModel(IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }

        protected override void UpdateResolutions()
        {
            // Each callback indexes the dictionary by key when it runs, instead of holding the
            // entry, so the write replaces the value stored under that key.
            Decision.ConflictedItemGlobals.ForEach(g =>
            {
                var resolution = GetResolutionFor(g.Key, Decision.ConflictedItemGlobals[g.Key]);
                resolution.ApplyChanges.Add(x => Decision.ConflictedItemGlobals[g.Key] = x);
            });
            Decision.MatrixCollectionOfTemplateDepedencyTree.ForEach(matrixGrouping =>
            {
                // Only templates with no conflicts, or whose resolution (or the default when
                // unset) is KeepBothItems, contribute defines. A template with any other decision
                // is skipped.
                matrixGrouping.Value.Where(i => !i.Value.HasConflicts || i.Value.Resolution.GetValueOrDefault(Decision.DefaultMatrixTemplateDecision) == MatrixTemplateResolutionDecision.KeepBothItems)
                    .ForEach(t =>
                    {
                        t.Value.GlobalDefines.ForEach(g =>
                        {
                            // The lookup walks three levels: matrix key, then template key, then
                            // define key. The callback repeats the same path for its write-back.
                            var resolution = GetResolutionFor(g.Key, Decision.MatrixCollectionOfTemplateDepedencyTree[matrixGrouping.Key][t.Key].GlobalDefines[g.Key]);
                            resolution.ApplyChanges.Add(x => Decision.MatrixCollectionOfTemplateDepedencyTree[matrixGrouping.Key][t.Key].GlobalDefines[g.Key] = x);
                        });
                    });
            });

            // The base update runs after the rows above are registered.
            base.UpdateResolutions();
        }
    }
}

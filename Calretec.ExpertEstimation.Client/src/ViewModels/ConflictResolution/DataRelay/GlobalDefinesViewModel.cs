/*
 * Wires data relay global define conflicts to their resolutions. Each conflicting item global, and
 * each global define of a template that will be kept, gets a resolution whose apply step writes
 * the chosen value back into the decisions dictionaries before the base update runs.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay {
    [UseView(typeof(Resource.GlobalDefinesViewModel))]
    public class GlobalDefinesViewModel : GlobalDefinesBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions> {

        public GlobalDefinesViewModel(IClientEventBroker eventBroker) : base(eventBroker) {
        }

        protected override void UpdateResolutions() {
            // Each callback re-indexes the dictionary by key when it is applied, so the value x
            // replaces the stored entry itself.
            Decision.ConflictedItemGlobals.ForEach(g => GetResolutionFor(g.Key, Decision.ConflictedItemGlobals[g.Key]).ApplyChanges.Add(x => Decision.ConflictedItemGlobals[g.Key] = x));

            // Only templates without conflicts, or whose resolution (or the default decision when
            // unset) is KeepBothItems, get callbacks. A template resolved any other way has its
            // global defines left unregistered.
            Decision.MatrixCollectionOfTemplateDepedencyTree.ForEach(matrixGrouping =>
                matrixGrouping.Value.Where(i => !i.Value.HasConflicts || i.Value.Resolution.GetValueOrDefault(Decision.DefaultMatrixTemplateDecision) == MatrixTemplateResolutionDecision.KeepBothItems)
                    .ForEach(t => t.Value.GlobalDefines.ForEach(g => GetResolutionFor(g.Key, Decision.MatrixCollectionOfTemplateDepedencyTree[matrixGrouping.Key][t.Key].GlobalDefines[g.Key]).ApplyChanges.Add(x => Decision.MatrixCollectionOfTemplateDepedencyTree[matrixGrouping.Key][t.Key].GlobalDefines[g.Key] = x))));

            base.UpdateResolutions();
        }
    }
}

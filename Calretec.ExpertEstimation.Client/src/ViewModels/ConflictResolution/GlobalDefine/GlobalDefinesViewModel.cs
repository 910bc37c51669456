/*
 * Connects each conflicted global define in a global define decision set to a resolution, then
 * lets the base finish the update. Unlike the data relay version, no template dependency tree is
 * walked.
 */
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.GlobalDefine {
    [UseView(typeof(Resource.GlobalDefinesViewModel))]
    public class GlobalDefinesViewModel : GlobalDefinesBaseViewModel<GlobalDefineConflictResolutionDecisions>, IAmAConflictResolutionViewModel<GlobalDefineConflictResolutionDecisions> {

        public GlobalDefinesViewModel(IClientEventBroker eventBroker) : base(eventBroker) {
        }

        protected override void UpdateResolutions() {
            // The callback stores the applied value x back under the same key, so the decisions
            // dictionary holds the chosen value once changes are applied.
            Decision.ConflictedGlobals.ForEach(g => GetResolutionFor(g.Key, Decision.ConflictedGlobals[g.Key]).ApplyChanges.Add(x => Decision.ConflictedGlobals[g.Key] = x));
            base.UpdateResolutions();
        }
    }
}

/*
 * Closes the overview page over global define decisions and adds no members. It reuses the
 * resource overview view and base behavior, and the interface types it as a page of the global
 * define dialog.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.GlobalDefine {
    [UseView(typeof(Resource.OverviewViewModel))]
    public class OverviewViewModel : OverviewBaseViewModel<GlobalDefineConflictResolutionDecisions>, IAmAConflictResolutionViewModel<GlobalDefineConflictResolutionDecisions> { }
}

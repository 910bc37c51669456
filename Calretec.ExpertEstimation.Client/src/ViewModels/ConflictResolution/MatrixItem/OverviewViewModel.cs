/*
 * Overview page for matrix item decisions with no added members. It reuses the resource overview
 * view, and the interface types it as a page of the matrix item dialog.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.MatrixItem {
    [UseView(typeof(Resource.OverviewViewModel))]
    public class OverviewViewModel : OverviewBaseViewModel<MatrixItemConflictResolutionDecisions>, IAmAConflictResolutionViewModel<MatrixItemConflictResolutionDecisions> { }
}

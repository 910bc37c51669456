/*
 * Sets up the take-off set paste popup and reuses the resource popup's view through UseView.
 * Unlike that popup, the scope is not passed in. It is always Naming, so Factory takes only the
 * decisions.
 */
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.TakeOffSets
{
    /// <summary>
    /// Conflict resolution popup of a take-off set paste.
    /// </summary>
    [UseView(typeof(AltResourceConflictResolutionViewModel))]
    public class TakeOffSetConflictResolutionViewModel : ConflictResolutionBaseViewModel<TakeOffSetsConflictResolutionDecisions>
    {
        public TakeOffSetConflictResolutionViewModel(IClientEventBroker clientEventBroker,
            IEnumerable<Meta<IAmAConflictResolutionViewModel<TakeOffSetsConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas,
            TakeOffSetsConflictResolutionDecisions conflicts, ISecurityProvider securityProvider)
            : base(clientEventBroker, conflicts, securityProvider)
        {
            // The scope is fixed here, so every tab of this popup runs in the Naming scope.
            PopulateResolutionViewModels(resolutionViewModelMetas, ResolutionScope.Naming);
        }

        protected override void SetDisplayName()
        {
            DisplayName = "Take-off Set Conflict Resolution";
        }

        public delegate TakeOffSetConflictResolutionViewModel Factory(TakeOffSetsConflictResolutionDecisions conflicts);
    }
}

using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceConflictResolution
{
    /// <summary>
    /// The conflict resolution popup of a resource paste, shown in the resource conflict
    /// resolution view (its tabs are the resolution pages of the conflicts the paste found; Update
    /// applies the choices, Cancel drops the paste). The pages and decisions are those of
    /// AltResourceConflictResolutionViewModel, whose view the other pastes' popups show.
    /// </summary>
    public class ResourceConflictResolutionViewModel : AltResourceConflictResolutionViewModel
    {
        public new delegate ResourceConflictResolutionViewModel Factory(ConflictResolutionDecisions conflicts, ResolutionScope resolutionScope);

        public ResourceConflictResolutionViewModel(IClientEventBroker clientEventBroker,
            IEnumerable<Meta<IAmAConflictResolutionViewModel<ConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas,
            ConflictResolutionDecisions conflicts, ResolutionScope resolutionScope, ISecurityProvider securityProvider)
            : base(clientEventBroker, resolutionViewModelMetas, conflicts, resolutionScope, securityProvider)
        {
        }
    }
}

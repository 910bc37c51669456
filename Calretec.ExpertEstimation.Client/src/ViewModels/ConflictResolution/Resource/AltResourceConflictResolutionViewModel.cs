/*
 * Sets up the resource paste popup. The base receives the event broker, the decisions and the
 * security provider, then the tabs are filled from the metadata-tagged tab view models using the
 * scope the caller chose. Only the decisions and the scope come from the caller. The container
 * supplies the other constructor arguments through Factory.
 */
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource
{
    /// <summary>
    /// The conflict resolution popup of a resource paste; its view serves every other conflict
    /// resolution popup.
    /// </summary>
    public class AltResourceConflictResolutionViewModel : ConflictResolutionBaseViewModel<ConflictResolutionDecisions>
    {
        public AltResourceConflictResolutionViewModel(IClientEventBroker clientEventBroker,
            IEnumerable<Meta<IAmAConflictResolutionViewModel<ConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas,
            ConflictResolutionDecisions conflicts, ResolutionScope resolutionScope, ISecurityProvider securityProvider)
            : base(clientEventBroker, conflicts, securityProvider)
        {
            PopulateResolutionViewModels(resolutionViewModelMetas, resolutionScope);
        }

        protected override void SetDisplayName()
        {
            DisplayName = "Conflict Resolution";
        }

        /// <summary>
        /// Autofac matches these two parameters to the constructor's conflicts and resolutionScope
        /// and resolves the remaining arguments itself.
        /// </summary>
        public delegate AltResourceConflictResolutionViewModel Factory(ConflictResolutionDecisions conflicts, ResolutionScope resolutionScope);
    }
}

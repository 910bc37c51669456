/*
 * Hosts the global define conflict resolution dialog, passing the broker, decisions and security
 * provider to the base. It then populates its pages, under global scope, from the metadata-tagged
 * view models injected for global define decisions. Only the display name is overridden, so tab
 * visibility and update rules come from the base.
 */
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.GlobalDefine {
    [UseView(typeof(AltResourceConflictResolutionViewModel))]
    public class GlobalDefineConflictResolutionViewModel : ConflictResolutionBaseViewModel<GlobalDefineConflictResolutionDecisions> {

        public GlobalDefineConflictResolutionViewModel(IClientEventBroker clientEventBroker,
            IEnumerable<Meta<IAmAConflictResolutionViewModel<GlobalDefineConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas,
            GlobalDefineConflictResolutionDecisions conflicts, ISecurityProvider securityProvider)
            : base(clientEventBroker, conflicts, securityProvider) {
            // Uses global scope, as the data relay and metrics dialogs do; the matrix item dialog
            // uses local scope.
            PopulateResolutionViewModels(resolutionViewModelMetas, ResolutionScope.Global);
        }

        protected override void SetDisplayName() {
            DisplayName = "Global Define Conflict Resolution";
        }

        /// <summary>
        /// Container-generated factory: the caller supplies only the decisions object.
        /// </summary>
        public delegate GlobalDefineConflictResolutionViewModel Factory(GlobalDefineConflictResolutionDecisions conflicts);
    }
}

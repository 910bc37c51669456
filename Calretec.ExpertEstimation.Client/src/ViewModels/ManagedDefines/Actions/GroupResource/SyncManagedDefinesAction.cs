#region using...

using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.GroupResource {
    /// <summary>
    ///     ViewModel that represents the Sync Managed Defines action.
    /// </summary>
    [RibbonGroup(RibbonGroup.ManagedDefinesGroupResourceRatesGroupLinked, 3)]
    [RibbonOwnerViewId("92E361BA-6800-45FD-803F-CD7565CE56A4")]
    public class SyncManagedDefinesAction : SyncManagedDefinesActionBase {
        #region Constructors...

        /// <summary>
        ///     Initializes a new instance of the <see cref="SyncManagedDefinesAction" /> class.
        /// </summary>
        /// <param name="clientEventBroker"></param>
        /// <param name="securityProvider"></param>
        /// <param name="productEditionProvider"></param>
        public SyncManagedDefinesAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider, IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker) {
        }

        #endregion
    }
}

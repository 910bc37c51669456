/*
 * Places UnlinkNamedCellActionBase in the linked ribbon group of the GroupResource view. The class
 * forwards its three injected services and adds nothing else, so any change to unlinking behaviour
 * belongs in the base class.
 */
#region using...

using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.GroupResource {
    /// <summary>
    /// Uses the same owner view ID as the other GroupResource actions. Its index 2 in the linked
    /// group sits after LinkNameCellAction at 1 and before SyncManagedDefinesAction at 3. The
    /// constructor takes the security provider first, unlike most siblings, and passes the services
    /// on in that same order.
    /// </summary>
    [RibbonOwnerViewId("92E361BA-6800-45FD-803F-CD7565CE56A4")]
    [RibbonGroup(RibbonGroup.ManagedDefinesGroupResourceRatesGroupLinked, 2)]
    public class UnlinkNamedCellAction : UnlinkNamedCellActionBase {
        #region Constructors...

        /// <summary>
        ///     Initializes a new instance of the <see cref="UnlinkNamedCellAction" /> class.
        /// </summary>
        /// <param name="securityProvider"></param>
        /// <param name="productEditionProvider"></param>
        /// <param name="clientEventBroker"></param>
        public UnlinkNamedCellAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker) {
        }

        #endregion
    }
}

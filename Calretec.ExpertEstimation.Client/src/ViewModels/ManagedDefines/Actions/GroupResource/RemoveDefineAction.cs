#region using...

using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.GroupResource {
    /// <summary>
    ///     ViewModel that represents the Remove Define Action.
    /// </summary>
    [RibbonOwnerViewId("92E361BA-6800-45FD-803F-CD7565CE56A4")]
    [RibbonGroup(RibbonGroup.ManagedDefinesGroupResourceRatesGroupDefines, 1)]
    public class RemoveDefineAction : RemoveDefineActionBase {
        #region Constructors...

        /// <summary>
        ///     Initializes a new instance of the <see cref="RemoveDefineAction" /> class.
        /// </summary>
        /// <param name="clientEventBroker"></param>
        /// <param name="securityProvider"></param>
        /// <param name="productEditionProvider"></param>
        public RemoveDefineAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider) {
        }

        #endregion
    }
}

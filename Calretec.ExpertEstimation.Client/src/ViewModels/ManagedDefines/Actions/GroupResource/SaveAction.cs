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
    ///     ViewModel that represents the Save action.
    /// </summary>
    [RibbonOwnerViewId("92E361BA-6800-45FD-803F-CD7565CE56A4")]
    [RibbonGroup(RibbonGroup.ManagedDefinesGroupResourceRatesGroupHome, 2)]
    public class SaveAction : ManagedDefinesSaveActionBase {
        #region Constructors...

        /// <summary>
        ///     Initializes a new instance of the <see cref="SaveAction" /> class.
        /// </summary>
        /// <param name="clientEventBroker"></param>
        /// <param name="securityProvider"></param>
        /// <param name="productEditionProvider"></param>
        public SaveAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider) {
        }

        #endregion
    }
}

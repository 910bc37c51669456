#region using...

using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.MatrixItem {
    /// <summary>
    ///     ViewModel that represents the Open Grid Search action.
    /// </summary>
    [RibbonOwnerViewId("B1DAC2C4-D275-4360-B4E6-DD9993296D9D")]
    [RibbonGroup(RibbonGroup.ManagedDefinesMatrixItemViewGroup, 2)]
    public class OpenGridSearchAction : OpenGridSearchActionTableViewBase {
        #region Constructors...

        /// <summary>
        ///     Initializes a new instance of the <see cref="OpenGridSearchAction" /> class.
        /// </summary>
        /// <param name="clientEventBroker"></param>
        /// <param name="securityProvider"></param>
        /// <param name="productEditionProvider"></param>
        public OpenGridSearchAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
           IProductEditionProvider productEditionProvider)
          : base(clientEventBroker, securityProvider, productEditionProvider) {
        }

        #endregion
    }
}

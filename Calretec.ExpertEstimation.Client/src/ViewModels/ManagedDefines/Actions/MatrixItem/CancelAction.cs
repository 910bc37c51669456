#region using...

using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.MatrixItem {
    /// <summary>
    ///     ViewModel that represents the Cancel action.
    /// </summary>
    [RibbonOwnerViewId("B1DAC2C4-D275-4360-B4E6-DD9993296D9D")]
    [RibbonGroup(RibbonGroup.ManagedDefinesMatrixItemHomeGroup, 1)]
    public class CancelAction : ManagedDefinesCancelActionBase {
        #region Constructors...

        /// <summary>
        ///     Initializes a new instance of the <see cref="CancelAction" /> class.
        /// </summary>
        /// <param name="clientEventBroker"></param>
        /// <param name="securityProvider"></param>
        /// <param name="productEditionProvider"></param>
        /// <param name="costEstimateClientHelperService"></param>
        public CancelAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider, ICostEstimateClientHelperService costEstimateClientHelperService) : base(clientEventBroker, securityProvider, productEditionProvider, costEstimateClientHelperService) {
        }

        #endregion
    }
}

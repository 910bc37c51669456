/*
 * Places UnlinkNamedCellActionBase in the linked ribbon group of the MatrixItem view. The class
 * only forwards its three injected services, so changes to the unlinking behaviour belong in the
 * base class.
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

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.MatrixItem
{
    /// <summary>
    /// Shares the MatrixItem owner view ID. Index 2 in the linked group sits between
    /// LinkNameCellAction at 1 and SyncManagedDefinesAction at 3. The constructor takes the
    /// security provider first and passes the services on in that same order.
    /// </summary>
    [RibbonOwnerViewId("B1DAC2C4-D275-4360-B4E6-DD9993296D9D")]
    [RibbonGroup(RibbonGroup.ManagedDefinesMatrixItemLinkedGroup, 2)]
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

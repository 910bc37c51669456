#region using...

using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using DevExpress.Xpf.Core;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.Client.Providers;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.MatrixItem {
    /// <summary>
    ///     ViewModel that represents the Sync Managed Defines action.
    /// </summary>
    [RibbonGroup(RibbonGroup.ManagedDefinesMatrixItemLinkedGroup, 3)]
    [RibbonOwnerViewId("B1DAC2C4-D275-4360-B4E6-DD9993296D9D")]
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

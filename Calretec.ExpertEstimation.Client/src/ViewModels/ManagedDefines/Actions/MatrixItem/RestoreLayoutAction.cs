/*
 * Gives RestoreLayoutActionBase a place and a look on the MatrixItem ribbon. The caption, key tip,
 * large glyph and tooltip are declared here as attributes rather than inherited. The restore
 * itself is done by the base class using the grid layout manager handed in through the
 * constructor.
 */
#region using...

using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.MatrixItem {
    /// <summary>
    ///     ViewModel that represents the Restore Layout action.
    /// </summary>
    [RibbonOwnerViewId("B1DAC2C4-D275-4360-B4E6-DD9993296D9D")]
    [RibbonGroup(RibbonGroup.ManagedDefinesMatrixItemLayoutGroup, 1)]
    [RibbonCaption("Restore Layout")]
    [RibbonKeyTip("RL")]
    [RibbonGlyph("RestoreLayout", IconSize.Large)]
    [RibbonToolTip("Restore the cost estimate layout.")]
    public class RestoreLayoutAction : RestoreLayoutActionBase {
        #region Constructors...

        /// <summary>
        /// Four dependencies are forwarded in the order the base constructor lists them. The grid
        /// layout manager is the one dependency beyond the broker, security and edition providers
        /// that the simpler actions take.
        /// </summary>
        public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider) {
        }

        #endregion
    }
}

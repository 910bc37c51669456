/*
 * Gives RestoreLayoutActionBase a place and a look on the ribbon under the GroupResource owner
 * view ID. Unlike most sibling actions here, this class declares its caption, key tip, large glyph
 * and tooltip itself through attributes. The restore work is left to the base class, which gets
 * the grid layout manager passed in through the constructor.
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

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.GroupResource {
    /// <summary>
    ///     ViewModel that represents the Restore Layout action.
    /// </summary>
    [RibbonOwnerViewId("92E361BA-6800-45FD-803F-CD7565CE56A4")]
    [RibbonGroup(RibbonGroup.ManagedDefinesGroupResourceRatesGroupLayout, 1)]
    [RibbonCaption("Restore Layout")]
    [RibbonKeyTip("RL")]
    [RibbonGlyph("RestoreLayout", IconSize.Large)]
    [RibbonToolTip("Restore the cost estimate layout.")]
    public class RestoreLayoutAction : RestoreLayoutActionBase {
        #region Constructors...

        /// <summary>
        /// The grid layout manager is the one dependency this action adds beyond the three services
        /// most sibling actions take. It is forwarded with the broker, security and edition
        /// providers in the order the base constructor lists them.
        /// </summary>
        public RestoreLayoutAction(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider) {
        }

        #endregion
    }
}

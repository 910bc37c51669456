/*
 * Provides the copy command for overhead cost estimate lines in the
 * OverheadCostCostEstimateCopyCut ribbon group. Unlike the other actions in this folder, it
 * derives from a generic base, CopyActionBase. That base is closed over CostEstimateLineViewModel
 * as the item type and CostEstimateDetailsClipboardModel as the clipboard payload.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.OverheadCostSchedule.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// The Privilege attribute ties this command to CopyCostEstimatePrivilege from the overhead
    /// cost estimate security namespace. It is the only action in this folder that carries such an
    /// attribute.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [Privilege(typeof(CopyCostEstimatePrivilege))]
    [RibbonGroup(RibbonGroup.OverheadCostCostEstimateCopyCut, 1)]
    public class CopyOverheadCostCostEstimateAction : CopyActionBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>
    {
        #region Public Constructors

        /// <summary>
        /// The clipboard context is typed with the same two arguments as the base class. It is
        /// forwarded, together with the broker and providers, to the base unchanged.
        /// </summary>
        public CopyOverheadCostCostEstimateAction(
                                                    IClientEventBroker clientEventBroker,
                                                    IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
                                                    ISecurityProvider securityProvider,
                                                    IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }

        #endregion Public Constructors
    }
}

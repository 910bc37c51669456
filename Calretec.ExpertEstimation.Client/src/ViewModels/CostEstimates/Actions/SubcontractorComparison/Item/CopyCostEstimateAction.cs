/*
 * Adds a copy action for subcontractor comparison items, built on CopyActionBase with
 * CostEstimateLineViewModel as the line type and CostEstimateDetailsClipboardModel as the
 * clipboard type. The event broker, clipboard context, security provider and edition provider all
 * pass to the base, so the copying happens there. The subclass supplies only the type arguments,
 * the attributes and the IButtonAction interface.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
    /// <summary>
    /// Unlike the other actions here, it carries a Privilege attribute naming
    /// CopyCostEstimatePrivilege. It takes number 1 in the copy-edit group and has no parent item.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemCopyEdit, 1)]
    [Privilege(typeof(CopyCostEstimatePrivilege))]
    public class CopyCostEstimateAction: CopyActionBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>, IButtonAction
    {
        /// <summary>
        /// The clipboard context must use the same two type arguments as the base class, or the
        /// base call will not compile.
        /// </summary>
        public CopyCostEstimateAction(IClientEventBroker clientEventBroker, IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            :base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}

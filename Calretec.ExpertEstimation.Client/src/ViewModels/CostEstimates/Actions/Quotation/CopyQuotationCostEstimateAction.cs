/*
 * Declares the copy action for quotation cost estimate lines by closing the generic CopyActionBase
 * over CostEstimateLineViewModel and CostEstimateDetailsClipboardModel. It adds a privilege
 * attribute and ribbon placement, and it passes four dependencies straight to the base.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Of the actions in this folder, only this one carries a Privilege attribute, which names
    /// CopyCostEstimatePrivilege. It shares group COST_ESTIMATE_CLIPBOARD and index 1 with
    /// PasteAction, which also declares a PasteParentSplitAction parent.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_CLIPBOARD, 1)]
    [Privilege(typeof(CopyCostEstimatePrivilege))]
    public class CopyQuotationCostEstimateAction : CopyActionBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>
    {
        /// <summary>
        /// The clipboard context must use the same two type arguments as the base class. A context
        /// built for a different line or clipboard model type will not match this parameter.
        /// </summary>
        public CopyQuotationCostEstimateAction(IClientEventBroker clientEventBroker,
            IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
                
        }
    }
}

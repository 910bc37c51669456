/*
 * Binds the shared copy action to quote line view models and the quotation comparison clipboard
 * model, adding no members of its own, so all copy behaviour comes from CopyActionBase.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonQuote.Actions
{
    using ExpertEstimation.ClientInfrastructure.EventsBroker;
    using ExpertEstimation.ClientInfrastructure.Providers;
    using ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
    using ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
    using ExpertEstimation.Attributes;
    using ExpertEstimation.ClipboardModel;
    using ExpertEstimation.Security;
    using ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails;
    using Client.Infrastructure.Actions;
    using ExpertEstimation.Client.Features.CopyPaste;

    /// <summary>
    /// The attributes tie the class to the CopyQuotationDetailsPrivilege type, the CopyPaste ribbon
    /// group with value 1, and a fixed owner view id.
    /// </summary>
    [PrivilegeAttribute(typeof(CopyQuotationDetailsPrivilege))]
    [RibbonGroupAttribute(RibbonGroup.CopyPaste, 1)]
    [RibbonOwnerViewId("7BC75110-C954-42E8-A793-91B385560E81")]
    public class CopyAction : CopyActionBase<QuoteLineViewModel, QuotationComparisonClipboardModel>
    {
        /// <summary>
        /// Passes all four dependencies unchanged and in order to the base constructor and does
        /// nothing else.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker,
            IClipboardContext<QuoteLineViewModel, QuotationComparisonClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, clipboardContext, securityProvider,
            productEditionProvider)
        {
        }
    }
}

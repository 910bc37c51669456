/*
 * Specialises the generic copy action base for quotation resource view models and the quotation
 * comparison resources clipboard model. It adds no behaviour of its own. Its attributes attach it
 * to a ribbon owner view and the resources copy-paste group, and tie it to the copy quotation
 * comparison resources privilege.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.Actions
{
    [RibbonOwnerViewId("21BBE88E-2F79-415D-8218-4C289A16B628")]
    [RibbonGroup(RibbonGroup.QuotationResourcesCopyPasteGroup, 0)]
    [Privilege(typeof(CopyQuotationComparisonResourcesPrivilege))]
    public class CopyAction : CopyActionBase<QuotationResourceViewModel, QuotationComparisonResourcesClipboardModel>
    {
        /// <summary>
        /// Every dependency, including the clipboard context typed to the same two types as the
        /// base class, goes straight to the base constructor. Nothing is stored or checked here.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<QuotationResourceViewModel, QuotationComparisonResourcesClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}

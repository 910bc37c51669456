/*
 * Specializes the generic copy action base for quotation comparison details, with the quoter view
 * model as the source type and the details clipboard model as the clipboard type, and adds no
 * behaviour of its own.
 */
using DevExpress.Xpf.Core;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails;
using System.ComponentModel.Composition;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;


namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonDetails.Actions
{
    /// <summary>
    /// The three attributes tie the action to a copy privilege, a ribbon owner view identifier and
    /// the Project ribbon group.
    /// </summary>
    [Privilege(typeof(CopyQuotationComparisonDetailsPrivilege))]
    [RibbonOwnerViewId("D3D3839B-5CE2-4D0A-BB42-2DB389BA1AAC")]
    [RibbonGroup(RibbonGroup.Project, 0)]
    public class CopyAction : CopyActionBase<QuotationComparisonQuoterViewModel, QuotationComparisonDetailsClipboardModel>
    {
        /// <summary>
        /// Passes all four dependencies unchanged to the base constructor and does no other setup.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<QuotationComparisonQuoterViewModel, QuotationComparisonDetailsClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {

        }
    }
}

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using PrivilegeEntities = Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.ComparisonDetails.Actions
{
    /// <summary>
    /// Attributes wire this action into the ribbon: it is shown only with the copy-details
    /// privilege, in the clipboard group, and only for the view with the given owner ID.
    /// Changing that ID unbinds it from the comparison screen.
    /// </summary>
    [Privilege(typeof(PrivilegeEntities.CopySubcontractorComparisonDetailsPrivilege))]
    [RibbonGroup(RibbonGroup.Clipboard, 0)]
    [RibbonOwnerViewId("E42CE54F-2D31-42DC-9675-7C81A38B1542")]
    public class CopyAction : CopyActionBase<ComparisonDetailsItemViewModel, ComparisonDetailsClipboardModel>
    {
        /// <summary>
        /// All copy behaviour lives in the base class; this type only fixes the row and clipboard
        /// model types for comparison detail rows.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker,
            IClipboardContext<ComparisonDetailsItemViewModel, ComparisonDetailsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}

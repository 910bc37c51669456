/*
 * Adapts the generic copy action base to subcontractor comparison items. The type arguments fix
 * the selected item view model and the clipboard model, and the class adds no members of its own,
 * so copying is handled by the base. The constructor only forwards its four dependencies to the
 * base.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails.ManageItems;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorComparisonItems.Actions
{
    /// <summary>
    /// These attributes tie the action to a ribbon owner view by id, gate it behind the copy-items
    /// privilege and place it in the Clipboard ribbon group.
    /// </summary>
    [RibbonOwnerViewId("0C38C75E-A7DA-41FC-ACB0-512C337085C1")]
    [Privilege(typeof(CopySubcontractorComparisonItemsPrivilege))]
    [RibbonGroup(RibbonGroup.Clipboard, 0)]
    public class CopyAction : CopyActionBase<SelectItemViewModel<DirectCostScheduleItemDataModel>, SubcontractorComparisonItemsClipboardModel>
    {
        /// <summary>
        /// The clipboard context must use the same item and clipboard types as the base class
        /// arguments, so changing either type argument means changing this parameter too.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<SelectItemViewModel<DirectCostScheduleItemDataModel>, SubcontractorComparisonItemsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}

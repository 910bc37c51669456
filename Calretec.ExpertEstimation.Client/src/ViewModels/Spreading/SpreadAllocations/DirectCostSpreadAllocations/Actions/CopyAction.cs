#region Using

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Spread.SpreadAllocations.Allocations;
#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations.Actions
{
    /// <summary>
    /// The class implements copying direct cost schedule spread allocations
    /// </summary>
    [PrivilegeAttribute(typeof(CopyPrivilege))]
    [RibbonGroup(RibbonGroup.SpreadAllocationsActions, 0)]
    [RibbonOwnerViewId("6C8C19D2-81B6-4231-9A1D-9FEB1E22D14E")]
    public class CopyAction : CopyActionBase<DirectCostScheduleSpreadAllocationsItemViewModel, DirectCostScheduleSpreadAllocationsClipboardModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyAction"/> class.
        /// </summary>
        /// <param name="clientEventBroker">The client event broker.</param>
        /// <param name="clipboardContext">The clipboard context.</param>
        /// <param name="securityProvider">The security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public CopyAction(IClientEventBroker clientEventBroker,
            IClipboardContext<DirectCostScheduleSpreadAllocationsItemViewModel, DirectCostScheduleSpreadAllocationsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}

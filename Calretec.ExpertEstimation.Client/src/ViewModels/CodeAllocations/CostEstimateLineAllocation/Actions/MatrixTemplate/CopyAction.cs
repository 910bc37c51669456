/*
 * Copy action for cost estimate line allocations in the matrix template context. It subclasses
 * CopyActionBase with the view model and clipboard model types shared by the direct and group
 * resource copy actions. The attributes alone choose its privilege and ribbon placement, and the
 * constructor hands each dependency to the base.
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
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.MatrixAllocations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation.Actions.MatrixTemplate
{
    /// <summary>
    /// It uses the matrix template privilege and RibbonGroup.Matrix with the value 0. Change these
    /// to rebind the action without touching the copy logic in the base class.
    /// </summary>
    [Privilege(typeof(CopyMatrixTemplateCostEstimateAllocationsPrivilege))]
    [RibbonOwnerViewId("538AB2DB-7DCD-4D35-BAB3-E9320E5DD21E")]
    [RibbonGroup(RibbonGroup.Matrix, 0)]
    public class CopyAction : CopyActionBase<CostEstimateLineForAllocationViewModel, CostEstimateLineAllocationsClipboardModel>
    {
        /// <summary>
        /// The clipboard context type must match the base class's generic arguments. Nothing is
        /// stored here, and each argument goes straight to the base.
        /// </summary>
        public CopyAction(
            IClientEventBroker clientEventBroker,
            IClipboardContext<CostEstimateLineForAllocationViewModel, CostEstimateLineAllocationsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {
        }
    }
}

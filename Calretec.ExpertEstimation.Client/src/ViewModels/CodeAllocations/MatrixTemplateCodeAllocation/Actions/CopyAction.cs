/*
 * Defines the copy action for matrix template code allocations by closing CopyActionBase over
 * MatrixForAllocationViewModelBase and MatrixTemplateAllocationsClipboardModel; all behaviour
 * comes from that base class.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.MatrixAllocations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.MatrixTemplateCodeAllocation.Actions
{
    /// <summary>
    /// These attributes attach a ribbon owner view id, the Data ribbon group and
    /// CopyMatrixTemplateAllocationsPrivilege as metadata; the class body never reads them.
    /// </summary>
    [RibbonOwnerViewId("7BBAA556-7011-46FC-A2A8-9D493453AE67")]
    [RibbonGroup(RibbonGroup.Data)]
    [Privilege(typeof(CopyMatrixTemplateAllocationsPrivilege))]
    public class CopyAction : CopyActionBase<MatrixForAllocationViewModelBase, MatrixTemplateAllocationsClipboardModel>
    {
        /// <summary>
        /// Hands all four dependencies unchanged to the base constructor; the clipboard context's
        /// type arguments must match the base class's.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<MatrixForAllocationViewModelBase, MatrixTemplateAllocationsClipboardModel> clipboardContext, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider) { }
    }
}

/*
 * Specializes the generic copy action base for matrix items, fixing the view model type to
 * MatrixItemViewModel and the clipboard payload to MatrixItemClipboardModel. The class adds no
 * members of its own, so all copy behaviour comes from CopyActionBase. Its attributes place the
 * action in the Quotation ribbon group at position 3, bind it to one owning view identifier, and
 * require CopyMatrixItemsPrivilege.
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
using Calretec.ExpertEstimation.Security.Matrices.MatrixItems;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Actions
{
    /// <summary>
    /// Represents the action to copy the elements of a MatrixItemViewModel
    /// </summary>
    [RibbonGroupAttribute(RibbonGroup.Quotation, 3)]
    [RibbonOwnerViewIdAttribute("562B7536-3893-4FD5-A928-225399CD6DB8")]
    [PrivilegeAttribute(typeof(CopyMatrixItemsPrivilege))]
    public class CopyAction : CopyActionBase<MatrixItemViewModel, MatrixItemClipboardModel>
    {
        /// <summary>
        /// Hands all four dependencies unchanged to the base constructor and does nothing else.
        /// </summary>
        public CopyAction(IClientEventBroker clientEventBroker, IClipboardContext<MatrixItemViewModel, MatrixItemClipboardModel> clipboardContext,
                            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, clipboardContext, securityProvider, productEditionProvider)
        {

        }

    }
}

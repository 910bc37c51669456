/*
 * Places LinkNameCellActionBase in the linked ribbon group of the MatrixItem view, under the owner
 * view ID shared by the other MatrixItem actions. The class adds no logic of its own. It fixes two
 * base constructor arguments and empties one hook. Use of the modal dialog provider, the project
 * attachments provider and the SelectSpreadsheetNameCellViewModel factory stays in the base class,
 * which receives them unchanged.
 */
#region using...

using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.MatrixItem {
    /// <summary>
    ///     ViewModel that represents the LinkNameCell action.
    /// </summary>
    [RibbonOwnerViewId("B1DAC2C4-D275-4360-B4E6-DD9993296D9D")]
    [RibbonGroup(RibbonGroup.ManagedDefinesMatrixItemLinkedGroup, 1)]
    public class LinkNameCellAction : LinkNameCellActionBase {
        #region Constructors...

        /// <summary>
        /// The injected services are forwarded as they are. The final null and false are constants,
        /// so every instance gives the base the same values for them, exactly as the GroupResource
        /// variant does.
        /// </summary>
        public LinkNameCellAction(IModalDialogProvider modalDialogProvider,
            IProjectAttachmentsProvider projectAttachmentProvider,
            SelectSpreadsheetNameCellViewModel.Factory selectSpreadSheetNameCellViewModelFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(modalDialogProvider, projectAttachmentProvider, selectSpreadSheetNameCellViewModelFactory,
                securityProvider, productEditionProvider, clientEventBroker, null, false) {
        }

        #endregion

        #region Methods...

        /// <summary>
        /// The override has an empty body, so the base version of this step is replaced. Calling it
        /// for any managed define does nothing in this view.
        /// </summary>
        protected override void ResolveTokenisedNameCellReference(ManagedDefineViewModel managedDefine) {
            // nothing to do....
        }

        #endregion
    }
}

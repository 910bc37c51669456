/*
 * Places LinkNameCellActionBase in the linked group of the ribbon, under the owner view ID shared
 * by the other GroupResource actions. The class adds no logic of its own. It fixes two base
 * constructor arguments and empties one hook. Everything else, including use of the modal dialog
 * provider, the project attachments provider and the SelectSpreadsheetNameCellViewModel factory,
 * happens in the base class, which receives those services unchanged.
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

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.GroupResource
{
    /// <summary>
    ///     ViewModel that represents the LinkNameCell action.
    /// </summary>
    [RibbonOwnerViewId("92E361BA-6800-45FD-803F-CD7565CE56A4")]
    [RibbonGroup(RibbonGroup.ManagedDefinesGroupResourceRatesGroupLinked, 1)]
    public class LinkNameCellAction : LinkNameCellActionBase {
        #region Constructors...

        /// <summary>
        /// All arguments except the last two come from dependency injection and are forwarded as
        /// they are. The trailing null and false are constants, so every instance of this action
        /// hands the base the same values for them.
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
        /// The empty override replaces the base version of this step. Whenever the hook runs for a
        /// managed define, nothing is resolved.
        /// </summary>
        protected override void ResolveTokenisedNameCellReference(ManagedDefineViewModel managedDefine) {
            // nothing to do....
        }

        #endregion
    }
}

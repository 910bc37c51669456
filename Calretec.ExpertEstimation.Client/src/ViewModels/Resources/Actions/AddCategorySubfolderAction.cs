/*
 * Creates a category folder beneath whichever folder has focus in the resource tree, from a ribbon
 * button or a keyboard shortcut. Selection messages from the tree replace the stored folder and
 * trigger a re-check of whether the action may run. That check yields the base class reasons
 * first, then two of its own: nothing is focused, or the root folder is focused. When run, the
 * action publishes a request for the folder line items under the current lock scope. It then
 * passes that scope and the focused folder's id to the injected factory, which builds the
 * reversible add operation.
 */
using Calretec.ExpertEstimation.Constants;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Resources.ResourceExplorer;
using System.Collections.Generic;
using System.Windows.Input;
using Calretec.ExpertEstimation.Client.Properties;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions
{
    /// <summary>
    /// Ribbon button with Ctrl+Shift+C that adds a category folder under the focused tree folder.
    /// </summary>
    [RibbonOwnerViewId(ViewIds.ResourceRibbon)]
    [RibbonKeyTip("ACF")]
    [RibbonGroup(RibbonGroup.CreationCloning, 6)]
    [RibbonGlyph(Glyphs.AddCategorySubfolder)]
    [RibbonCaption("Add Category Subfolder")]
    [Privilege(typeof(AddCategorySubfolderPrivilege))]
    [Shortcut(ModifierKeys.Shift | ModifierKeys.Control, Key.C)]
    [RibbonToolTip("Adds a subfolder under the selected folder in the tree view.")]
    public class AddCategorySubfolderAction : ReadOnlyAwareReversibleActionBase,
        IButtonAction, IRibbonAction,
        IHandle<SelectionChangedClientMessage<FolderItemViewModel>>
    {
        /// <summary>
        /// Used only to publish the line-item request that runs before the operation is built.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// Delegate that takes the lock scope and the parent folder id and returns the reversible
        /// operation that BuildOperation hands back.
        /// </summary>
        private readonly AddCategoryFolderOperation.Factory _addOperationFactory;
        /// <summary>
        /// Written only by Handle and null until the tree reports a focused item; both the reason
        /// check and BuildOperation read it.
        /// </summary>
        private FolderItemViewModel _selectedFolderModel;

        /// <summary>
        /// The security and edition providers go to the base class, which produces the inherited
        /// reasons the getter yields first.
        /// </summary>
        public AddCategorySubfolderAction(IClientEventBroker clientEventBroker,
            AddCategoryFolderOperation.Factory addOperationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
            _addOperationFactory = addOperationFactory;
        }

        #region CanExecute
        /// <summary>
        /// Base reasons come first; the button is enabled only when this yields nothing.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // Inherited reasons are yielded before the selection checks, so they appear first
                // in the list.
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }
                if (_selectedFolderModel == null)
                {
                    yield return Properties.Resources.NoItemSelectedErrorMessage;
                }

                // The root element cannot take a subfolder.
                if (_selectedFolderModel.IsRootElement())
                {
                    yield return Properties.Resources.CannotAddElementUnderAllResourcesErrorMessage;
                }
            }
        }
        #endregion

        #region BuildOperation
        /// <summary>
        /// Reads the focused folder's Id directly, so a folder must be focused; the reason check
        /// lists a missing selection as a failure.
        /// </summary>
        public override IReversibleOperation BuildOperation()
        {
            // Need to make sure the list data is loaded before committing the add
            GetLineItemsClientRequest<FolderItemViewModel> listRequest = new GetLineItemsClientRequest<FolderItemViewModel>(LockScope);
            // The request uses the same LockScope that is later given to the operation factory.
            _clientEventBroker.PublishClientRequest(listRequest, true);
            // The focused folder's id is the parent of the new folder.
            return _addOperationFactory(LockScope, _selectedFolderModel.Id);
        }
        #endregion

        /// <summary>
        /// Tracks the focused folder so CanExecute and BuildOperation use the latest selection.
        /// </summary>
        public void Handle(SelectionChangedClientMessage<FolderItemViewModel> clientMessage)
        {
            // A null FocusedItem is stored unchanged, and the reason check then reports that no
            // item is selected.
            _selectedFolderModel = clientMessage.FocusedItem;
            // Re-evaluates the button state whenever the focus moves.
            NotifyCanExecuteChanged(false);
        }
    }
}

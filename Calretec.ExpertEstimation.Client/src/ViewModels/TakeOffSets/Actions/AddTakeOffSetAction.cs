/*
 * Adds a take off set through a modal dialog. BuildOperation creates a CreateTakeOffSetViewModel
 * and shows it. If the user confirms, it copies the entered name, description, reference and
 * selected attributes into an AddTakeOffSetWithDetailsOperation built for the action's LockScope.
 * The class attributes register the action as a ribbon button and a keyboard shortcut, gated by
 * AddTakeOffSetPrivilege. The security and edition providers are only passed through to the base
 * class.
 */
using System.Linq;
using System.Windows.Input;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Actions
{
    /// <summary>
    /// The ribbon caption, key tip, glyph, tooltip, group position and the Ctrl+Shift+OemPlus
    /// shortcut are all declared here, and the action is kept off the context menu.
    /// </summary>
    [RibbonCaption("Add Take Off Set")]
    [RibbonKeyTip("A")]
    [RibbonOwnerViewId("02D0C62D-25E2-4387-8227-E5C052890B37")]
    [Privilege(typeof(AddTakeOffSetPrivilege))]
    [AppearsOnContextMenu(false)]
    [RibbonGlyph("AddItem", IconSize.Size14)]
    [RibbonToolTip("Create a new item at the bottom of the Take Off Sets.")]
    [RibbonGroup(RibbonGroup.Project, 0)]
    [Shortcut(ModifierKeys.Control | ModifierKeys.Shift, Key.OemPlus, false)]
    public class AddTakeOffSetAction : ReadOnlyAwareReversibleActionBase, IButtonAction
    {
        private readonly AddTakeOffSetWithDetailsOperation.Factory _addTakeOffSetWithDetailsOperationFactory;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly CreateTakeOffSetViewModel.Factory _createTakeOffSetViewModelFactory;

        public AddTakeOffSetAction(AddTakeOffSetWithDetailsOperation.Factory addTakeOffSetWithDetailsOperationFactory,
            IModalDialogProvider modalDialogProvider,
            CreateTakeOffSetViewModel.Factory createTakeOffSetViewModelFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _addTakeOffSetWithDetailsOperationFactory = addTakeOffSetWithDetailsOperationFactory;
            _modalDialogProvider = modalDialogProvider;
            _createTakeOffSetViewModelFactory = createTakeOffSetViewModelFactory;
        }

        /// <summary>
        /// Returns one of two operations: the add operation when the dialog is confirmed, or the
        /// shared Stop operation when it is not.
        /// </summary>
        public override IReversibleOperation BuildOperation()
        {
            var popupViewModel = _createTakeOffSetViewModelFactory();
            // Any result other than true, including a null one, is treated as a cancel, so nothing
            // is added.
            if (_modalDialogProvider.ShowModal(popupViewModel) != true)
            {
                return ReversibleOperationBase.Stop;
            }

            var name = popupViewModel.TakeOffSetName;
            var description = popupViewModel.TakeOffSetDescription;
            var reference = popupViewModel.TakeOffSetReference;
            // The selection is copied into an array at this point, so later changes to the
            // dialog's selection do not alter what gets added.
            var attributes = popupViewModel.SelectedAttributes.ToArray();

            // The action's LockScope is passed on, so the add operation runs in the same lock
            // scope as the action that built it.
            return _addTakeOffSetWithDetailsOperationFactory.Invoke(LockScope, name, description, reference, attributes);
        }
    }
}

/*
 * Implements the "Add Resource" ribbon and shortcut action, which turns a confirmed creation
 * dialog into a reversible add operation. It listens for folder selection messages and remembers
 * the focused item. When the action runs, BuildOperation reads that item to preset the new
 * resource's category. It then shows the dialog through the UI thread and waits for the result. A
 * confirmed dialog yields an add operation built from the dialog's DTO; any other outcome yields
 * the Stop operation.
 */
using Calretec.ExpertEstimation.Constants;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Resources.ResourceExplorer;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions
{
    [RibbonGlyph(Glyphs.AddResource)]
    [RibbonKeyTip("B")]
    [RibbonOwnerViewId(ViewIds.ResourceRibbon)]
    [RibbonGroup(RibbonGroup.CreationCloning)]
    [RibbonCaption("Add Resource")]
    [Shortcut(ModifierKeys.Shift | ModifierKeys.Control, Key.OemPlus)]
    [Privilege(typeof(AddResourcePrivilege))]
    [ExecutesInBackground("Creating Resource...")]
    [AppearsOnContextMenu(false)]
    [RibbonToolTip("Create a new resource.")]
    public class AddResourceAction : ReadOnlyAwareReversibleActionBase, IButtonAction, IRibbonAction,
        IHandle<SelectionChangedClientMessage<FolderItemViewModel>>
    {
        private readonly AddResourceOperation.Factory _addOperationFactory;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly AddResourceViewModel.Factory _addResourceViewModelFactory;
        /// <summary>
        /// Last focused folder item. It is written by Handle and read by BuildOperation, and stays
        /// null until a selection message arrives.
        /// </summary>
        private FolderItemViewModel _selectedCategory;

        public AddResourceAction(IModalDialogProvider modalDialogProvider, ISecurityProvider securityProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            AddResourceOperation.Factory addOperationFactory,
            AddResourceViewModel.Factory addResourceViewModelFactory,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            _addOperationFactory = addOperationFactory;
            _modalDialogProvider = modalDialogProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _addResourceViewModelFactory = addResourceViewModelFactory;
        }

        public override IReversibleOperation BuildOperation()
        {
            // An item whose Id is Guid.Empty counts as no category. For example, a focused item
            // with an empty Id gives null, so the dialog opens without a preset category.
            Guid? selectedCategory = _selectedCategory != null && _selectedCategory.Id != Guid.Empty
                ? _selectedCategory.Id
                : (Guid?)null;
            AddResourceViewModel vm = _addResourceViewModelFactory(null, null, true, selectedCategory);
            // Starts as false so that the result reads as "not confirmed" unless the dialog sets
            // it.
            bool? confirmCreate = false;
            // The action can run off the UI thread, so the modal dialog is marshalled there. The
            // result is read afterwards, on the next check.
            Caliburn.Micro.Execute.OnUIThread(() =>
            {
                confirmCreate = _modalDialogProvider.ShowModal(vm);
            });
            // ShowModal returns bool?, and a null result is treated the same as cancel.
            if (confirmCreate.GetValueOrDefault())
            {
                // The DTO combines the dialog's values with a project source from the current
                // project, and the operation takes the base class's LockScope.
                return _addOperationFactory(LockScope, vm.ToDto(_currentProjectInformationProvider.CreateProjectSource()));
            }
            // Signals that no operation should run, because the user did not confirm.
            return ReversibleOperationBase.Stop;
        }

        public void Handle(SelectionChangedClientMessage<FolderItemViewModel> clientMessage)
        {
            // FocusedItem may be null; BuildOperation treats null as no category.
            _selectedCategory = clientMessage.FocusedItem;
            NotifyCanExecuteChanged(false);
        }
    }
}

/*
 * Provides the undoable actions on cost estimate lines, all built on one base that tracks the
 * selection. Selection messages of the action's lock scope replace SelectedLines and re-evaluate
 * whether the action can run. The base adds a reason against running when nothing is selected,
 * unless a subclass needs no selection. Each subclass turns the selection into one operation from
 * its factory: toggling exclusion, inserting blank lines above the lowest selected line number,
 * inserting a count the user enters, adding a line at the end, or removing the lines. A selection
 * or input that leaves nothing to do yields ReversibleOperationBase.Stop instead of an operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Shared part of the undoable actions on the selected cost estimate lines; they run only
    /// while the estimate is edited. The operation they build is run by the ribbon through the
    /// screen's undo history.
    /// </summary>
    public abstract class CostEstimateLinesReversibleActionBase : IsEditingAwareReversibleActionBase,
        IHandle<SelectionChangedClientMessage<CostEstimateLineViewModel>>
    {
        protected CostEstimateLinesReversibleActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// Starts empty rather than null, so the Length checks work before the first selection
        /// message arrives.
        /// </summary>
        protected CostEstimateLineViewModel[] SelectedLines { get; private set; } = Array.Empty<CostEstimateLineViewModel>();

        protected override bool OnlyExecutesWhenInEditMode => true;

        /// <summary>
        /// Whether the action needs selected lines to run.
        /// </summary>
        protected virtual bool RequiresSelection => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // AddLineActionBase turns RequiresSelection off, so for it an empty selection adds
                // no reason.
                if (RequiresSelection && SelectedLines.Length == 0)
                {
                    yield return "No cost estimate line is selected.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<CostEstimateLineViewModel> message)
        {
            // Selections from screens of other lock scopes are ignored.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // Nulls are dropped and a new array replaces the old one, so a selection that
            // BuildOperation has read into a local stays fixed even if another message arrives.
            SelectedLines = message.SelectedItems.Where(l => l != null).ToArray();
            NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// Excludes the selected lines from the estimate's total, or includes them again when all of
    /// them are excluded already.
    /// </summary>
    public abstract class ExcludeFromCostEstimateActionBase : CostEstimateLinesReversibleActionBase, ClientInfrastructure.Ribbon.Abstracts.ICheckButtonAction
    {
        private readonly UpdateCostEstimateLineOperation.Factory _updateOperationFactory;

        protected ExcludeFromCostEstimateActionBase(UpdateCostEstimateLineOperation.Factory updateOperationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _updateOperationFactory = updateOperationFactory;
        }

        public bool IsChecked
        {
            // True only for a non-empty selection whose lines are all excluded: with three lines
            // of which two are excluded it is false, and an empty selection is false too.
            get => SelectedLines.Length > 0 && SelectedLines.All(l => l.IsExcluded);
            // The state always comes from the selected lines; the setter only makes bindings read it again.
            set => NotifyOfPropertyChange(nameof(IsChecked));
        }

        public override IReversibleOperation BuildOperation()
        {
            // The click sets the opposite of the shown state: in the mixed example above IsChecked
            // is false, so all three lines are set to excluded.
            var exclude = !IsChecked;
            var builder = new UpdateCostEstimateLineOperationBuilder(_updateOperationFactory);
            foreach (var line in SelectedLines)
            {
                // Each line's own old value is recorded, so undo returns the two already excluded
                // lines to excluded and the third to included.
                builder.AddChange(line.Id, CostEstimateLineFields.IsExcluded, line.IsExcluded, exclude);
            }

            // With no recorded change there is no operation, and Stop is returned instead.
            return builder.HasChanges ? builder.GetOperation(LockScope) : ReversibleOperationBase.Stop;
        }
    }

    /// <summary>
    /// Inserts as many blank lines as are selected, above the first selected line.
    /// </summary>
    public abstract class InsertLinesActionBase : CostEstimateLinesReversibleActionBase
    {
        private readonly InsertCostEstimateLineOperation.Factory _insertOperationFactory;

        protected InsertLinesActionBase(InsertCostEstimateLineOperation.Factory insertOperationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _insertOperationFactory = insertOperationFactory;
        }

        public override IReversibleOperation BuildOperation()
        {
            // Read once into a local, so the minimum and the count come from the same selection.
            var selected = SelectedLines;
            if (selected.Length == 0)
            {
                return ReversibleOperationBase.Stop;
            }

            return _insertOperationFactory(LockScope, selected.Min(l => l.LineNumber), selected.Length);
        }
    }

    /// <summary>
    /// Asks how many blank lines to insert, then inserts them above the first selected line.
    /// </summary>
    public abstract class MultiInsertLinesActionBase : CostEstimateLinesReversibleActionBase
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly InsertCostEstimateLineOperation.Factory _insertOperationFactory;
        private readonly InsertMultipleItemsViewModel.Factory _insertMultipleItemsViewModelFactory;

        protected MultiInsertLinesActionBase(IModalDialogProvider modalDialogProvider,
            InsertCostEstimateLineOperation.Factory insertOperationFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            InsertMultipleItemsViewModel.Factory insertMultipleItemsViewModelFactory)
            : base(securityProvider, productEditionProvider)
        {
            _modalDialogProvider = modalDialogProvider;
            _insertOperationFactory = insertOperationFactory;
            _insertMultipleItemsViewModelFactory = insertMultipleItemsViewModelFactory;
        }

        public override IReversibleOperation BuildOperation()
        {
            // Fixed before the dialog opens, so the target line is the one selected now.
            var selected = SelectedLines;
            if (selected.Length == 0)
            {
                return ReversibleOperationBase.Stop;
            }

            var viewModel = _insertMultipleItemsViewModelFactory("Line");
            // Only a false dialog result stops here; a count of 0 or less also stops, so no empty
            // insert is built.
            if (_modalDialogProvider.ShowModal(viewModel) is false || viewModel.NumberOfLinesToInsert < 1)
            {
                return ReversibleOperationBase.Stop;
            }

            return _insertOperationFactory(LockScope, selected.Min(l => l.LineNumber), viewModel.NumberOfLinesToInsert);
        }
    }

    /// <summary>
    /// Adds one blank line at the end of the estimate.
    /// </summary>
    public abstract class AddLineActionBase : CostEstimateLinesReversibleActionBase
    {
        private readonly AddCostEstimateLineOperation.Factory _addOperationFactory;

        protected AddLineActionBase(AddCostEstimateLineOperation.Factory addOperationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _addOperationFactory = addOperationFactory;
        }

        /// <summary>
        /// Adding at the end needs no target line, so the action may run with nothing selected.
        /// </summary>
        protected override bool RequiresSelection => false;

        public override IReversibleOperation BuildOperation() => _addOperationFactory(LockScope);
    }

    /// <summary>
    /// Removes the selected lines.
    /// </summary>
    public abstract class RemoveLinesActionBase : CostEstimateLinesReversibleActionBase
    {
        private readonly RemoveCostEstimateLineOperation.Factory _removeOperationFactory;

        protected RemoveLinesActionBase(RemoveCostEstimateLineOperation.Factory removeOperationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _removeOperationFactory = removeOperationFactory;
        }

        public override IReversibleOperation BuildOperation()
        {
            var selected = SelectedLines;
            // The whole selection goes to the remove factory as one operation.
            return selected.Length == 0 ? ReversibleOperationBase.Stop : _removeOperationFactory(LockScope, selected);
        }
    }
}

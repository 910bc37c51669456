/*
 * Shows the open project's subcontractor comparisons as grid rows and keeps them current.
 * PopulateData reads every comparison from the provider, sorts them by name under the current
 * culture ignoring case, and replaces Items with new row view models. Each of the nine handled
 * comparison messages just calls PopulateData again, so any addition, deletion, field change,
 * recalculation or subcontractor change rebuilds the whole list. The focused row and the selected
 * rows are published as the grid selection whenever either one changes. The optional clipboard
 * context follows the view's lock scope.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.Comparisons
{
    /// <summary>
    /// The subcontractor comparisons screen: one row per comparison of the open project, read from
    /// the subcontractor comparison provider (ordered by name) and read again whenever the
    /// provider announces that comparisons were added, removed, renamed or recalculated.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.ProjectDataGroup), "Subcontractor Comparisons", 40, "SC", "Open the subcontractor comparisons of the project.")]
    [ViewId("58C2612E-66CF-4FD9-9311-90CB56289AA5")]
    public class SubcontractorComparisonsViewModel : ViewModel,
        IHandle<SubcontractorComparisonsAddedClientMessage>,
        IHandle<SubcontractorComparisonsDeletedClientMessage>,
        IHandle<SubcontractorComparisonFieldChangedClientMessage>,
        IHandle<SubcontractorComparisonChangedClientMessage>,
        IHandle<SubcontractorComparisonResultsCalculatedClientMessage>,
        IHandle<SubcontractorComparisonsSelectedSubcontractorChangedClientMessage>,
        IHandle<SubcontractorComparisonItemsUpdatedClientMessage>,
        IHandle<SubcontractorComparisonsSubcontractorAddedClientMessage>,
        IHandle<SubcontractorComparisonsSubcontractorsDeletedClientMessage>
    {
        private readonly ISubcontractorComparisonProvider _subcontractorComparisonProvider;
        private ComparisonsItemViewModel _focusedItem;

        public SubcontractorComparisonsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISubcontractorComparisonProvider subcontractorComparisonProvider,
            IClipboardContext<ComparisonsItemViewModel, SubcontractorComparisonClipboardModel> clipboardContext = null)
            : base(clientEventBroker, securityProvider)
        {
            _subcontractorComparisonProvider = subcontractorComparisonProvider;
            DisplayName = "Subcontractor Comparisons";
            ClipboardContext = clipboardContext;
            // The clipboard context is optional. It gets the initial lock scope here and every
            // later scope through SetLockScope, so it keeps the same lock scope as the view.
            ClipboardContext?.SetLockScope(LockScope);
            // Every change to SelectedItems republishes the selection, so multi-row selection
            // changes reach listeners as well as focus changes.
            SelectedItems.CollectionChanged += (_, _) => PublishSelection();
        }

        /// <summary>
        /// The clipboard of the grid, shared with the copy action of the screen's ribbon.
        /// </summary>
        public IClipboardContext<ComparisonsItemViewModel, SubcontractorComparisonClipboardModel> ClipboardContext { get; }

        public BindableCollectionEx<ComparisonsItemViewModel> Items { get; } = new BindableCollectionEx<ComparisonsItemViewModel>();

        /// <summary>
        /// The grid's focused comparison (its CurrentItem) and selected comparisons (its
        /// SelectedItems): the selection the screen's actions follow.
        /// </summary>
        public ComparisonsItemViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                // No equality check is made, so assigning the same row again still raises the
                // notification and republishes the selection.
                _focusedItem = value;
                NotifyOfPropertyChange();
                PublishSelection();
            }
        }

        public BindableCollectionEx<ComparisonsItemViewModel> SelectedItems { get; } = new BindableCollectionEx<ComparisonsItemViewModel>(false);

        /// <summary>
        /// Hands the selected rows, the focused row and the full row list together to the base
        /// class's grid selection publishing.
        /// </summary>
        private void PublishSelection() => PublishGridSelection(SelectedItems, _focusedItem, Items);

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            // The base scope is set first, then the clipboard context is given the same value so
            // the two stay in step.
            ClipboardContext?.SetLockScope(lockScope);
        }

        public override void PopulateData()
        {
            // Rows are rebuilt from new instances on every call. A FocusedItem or SelectedItems
            // entry from before the refresh therefore points to a view model that is no longer in
            // Items. For example, comparisons named "beta", "Alpha" and "gamma" are listed as
            // Alpha, beta, gamma.
            Items.ReplaceWith(_subcontractorComparisonProvider.GetAllComparisons()
                .OrderBy(comparison => comparison.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(comparison => new ComparisonsItemViewModel(comparison))
                .ToArray());
            // IsReady is only reached after the provider read succeeds. Later refreshes leave it
            // true.
            IsReady = true;
        }

        /// <summary>
        /// None of the handlers look at the message contents. Even a change to a single comparison
        /// repopulates the entire list.
        /// </summary>
        public void Handle(SubcontractorComparisonsAddedClientMessage message) => PopulateData();

        public void Handle(SubcontractorComparisonsDeletedClientMessage message) => PopulateData();

        public void Handle(SubcontractorComparisonFieldChangedClientMessage message) => PopulateData();

        public void Handle(SubcontractorComparisonChangedClientMessage message) => PopulateData();

        public void Handle(SubcontractorComparisonResultsCalculatedClientMessage message) => PopulateData();

        public void Handle(SubcontractorComparisonsSelectedSubcontractorChangedClientMessage message) => PopulateData();

        public void Handle(SubcontractorComparisonItemsUpdatedClientMessage message) => PopulateData();

        public void Handle(SubcontractorComparisonsSubcontractorAddedClientMessage message) => PopulateData();

        public void Handle(SubcontractorComparisonsSubcontractorsDeletedClientMessage message) => PopulateData();
    }
}

/*
 * Shows one comparison. The constructor fixes the comparison id, which also serves as the lock
 * record id, and sets the title. PopulateData rebuilds the rows from the provider, and each change
 * message about this comparison re-runs it through RefreshIfMine. _showExcluded, set by
 * ShowExcludedSubcontractorsClientMessage, filters the rows, and a deletion message closes the
 * screen. The independent cost estimate request is answered from the current row, or else the
 * comparison's selected subcontractor, with one query to the cost estimate service.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SubcontractorComparisons.ComparisonDetails;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.ComparisonDetails
{
    /// <summary>
    /// The details screen of one subcontractor comparison: a row per subcontractor (best rank
    /// first), read from the subcontractor comparison provider and read again when the provider
    /// announces a change to this comparison. It tells the independent cost estimate actions of its
    /// scope which comparison, subcontractor and independent cost estimate are current.
    /// </summary>
    [ViewId("E42CE54F-2D31-42DC-9675-7C81A38B1542")]
    public class ComparisonDetailsViewModel : ViewModel,
        IHandle<SubcontractorComparisonsSubcontractorAddedClientMessage>,
        IHandle<SubcontractorComparisonsSubcontractorsDeletedClientMessage>,
        IHandle<SubcontractorComparisonsSubcontractorFieldChangedClientMessage>,
        IHandle<SubcontractorIsExcludedChangedClientMessage>,
        IHandle<SubcontractorComparisonsSelectedSubcontractorChangedClientMessage>,
        IHandle<SubcontractorComparisonResultsCalculatedClientMessage>,
        IHandle<SubcontractorComparisonFieldChangedClientMessage>,
        IHandle<SubcontractorComparisonsDeletedClientMessage>,
        IHandle<ShowExcludedSubcontractorsClientMessage>,
        IHandle<GetSubcontractorComparisonIndependentCostEstimateDetailsClientRequest>
    {
        private readonly ISubcontractorComparisonProvider _subcontractorComparisonProvider;
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private ComparisonDetailsItemViewModel _selectedItem;
        /// <summary>
        /// Starts true, so excluded subcontractors are shown until a
        /// ShowExcludedSubcontractorsClientMessage arrives.
        /// </summary>
        private bool _showExcluded = true;

        public ComparisonDetailsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISubcontractorComparisonProvider subcontractorComparisonProvider, ICostEstimateQueryService costEstimateQueryService,
            Guid subcontractorComparisonId,
            IClipboardContext<ComparisonDetailsItemViewModel, ComparisonDetailsClipboardModel> clipboardContext = null)
            : base(clientEventBroker, securityProvider)
        {
            _subcontractorComparisonProvider = subcontractorComparisonProvider;
            _costEstimateQueryService = costEstimateQueryService;
            SubcontractorComparisonId = subcontractorComparisonId;
            // The comparison id doubles as the record id for the base class's locking.
            LockRecordId = subcontractorComparisonId;
            ClipboardContext = clipboardContext;
            ClipboardContext?.SetLockScope(LockScope);
            // If the comparison is not found at construction, a generic title is used;
            // PopulateData replaces it once the comparison is found.
            DisplayName = subcontractorComparisonProvider.TryGetComparison(subcontractorComparisonId, out var comparison)
                ? comparison.Name
                : "Subcontractor Comparison";
        }

        public Guid SubcontractorComparisonId { get; }

        public IClipboardContext<ComparisonDetailsItemViewModel, ComparisonDetailsClipboardModel> ClipboardContext { get; }

        public BindableCollectionEx<ComparisonDetailsItemViewModel> Items { get; } = new BindableCollectionEx<ComparisonDetailsItemViewModel>();

        /// <summary>
        /// The row the grid's cursor is on.
        /// </summary>
        public ComparisonDetailsItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Assigning the same reference raises no notification. PopulateData always builds
                // new row objects, however, so after a refresh the reference differs even when the
                // id is the same.
                if (ReferenceEquals(_selectedItem, value))
                {
                    return;
                }

                _selectedItem = value;
                NotifyOfPropertyChange(nameof(SelectedItem));
            }
        }

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            ClipboardContext?.SetLockScope(lockScope);
        }

        /// <summary>
        /// Excluded subcontractors are left out while the screen hides them.
        /// </summary>
        public override void PopulateData()
        {
            if (!_subcontractorComparisonProvider.TryGetComparison(SubcontractorComparisonId, out var comparison))
            {
                // With the comparison gone, the rows are cleared, but DisplayName and IsReady keep
                // their previous values.
                Items.Clear();
                return;
            }

            DisplayName = comparison.Name;
            // The selected id is read before the rows are replaced, because the old row objects
            // are discarded.
            var selectedId = SelectedItem?.Id;
            // Example: ranks 2, null and 1 order as 1, 2, then the unranked row, since null sorts
            // as int.MaxValue. Equal ranks fall back to name, ignoring case, so "abc" and "ABC"
            // tie.
            Items.ReplaceWith(comparison.Subcontractors
                .Where(subcontractor => _showExcluded || !subcontractor.IsExcluded)
                .OrderBy(subcontractor => subcontractor.Rank ?? int.MaxValue)
                .ThenBy(subcontractor => subcontractor.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(subcontractor => new ComparisonDetailsItemViewModel(subcontractor))
                .ToArray());
            // Keeps the previously selected subcontractor when it is still listed, otherwise
            // selects the first row, or null when there are no rows.
            SelectedItem = Items.FirstOrDefault(item => item.Id == selectedId) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(SubcontractorComparisonsSubcontractorAddedClientMessage message) => RefreshIfMine(message.SubcontractorComparisonId);

        public void Handle(SubcontractorComparisonsSubcontractorsDeletedClientMessage message) => RefreshIfMine(message.SubcontractorComparisonId);

        public void Handle(SubcontractorComparisonsSubcontractorFieldChangedClientMessage message) => RefreshIfMine(message.SubcontractorComparisonId);

        public void Handle(SubcontractorIsExcludedChangedClientMessage message) => RefreshIfMine(message.SubcontractorComparisonId);

        public void Handle(SubcontractorComparisonsSelectedSubcontractorChangedClientMessage message) => RefreshIfMine(message.SubcontractorComparisonId);

        public void Handle(SubcontractorComparisonFieldChangedClientMessage message) => RefreshIfMine(message.SubcontractorComparisonId);

        public void Handle(SubcontractorComparisonResultsCalculatedClientMessage message)
        {
            // One results message can cover several comparisons, so the screen checks whether its
            // own id is among them.
            if (message.UpdatedComparisonIds.Contains(SubcontractorComparisonId))
            {
                PopulateData();
            }
        }

        /// <summary>
        /// The screen closes when its comparison is removed.
        /// </summary>
        public void Handle(SubcontractorComparisonsDeletedClientMessage message)
        {
            if (message.ComparisonIds.Contains(SubcontractorComparisonId))
            {
                // TryClose runs through Execute.OnUIThread, whichever thread delivered the
                // message.
                Execute.OnUIThread(() => TryClose());
            }
        }

        public void Handle(ShowExcludedSubcontractorsClientMessage message)
        {
            // The grid is rebuilt even when the flag has not changed.
            _showExcluded = message.ShowExcluded;
            PopulateData();
        }

        /// <summary>
        /// Answers with the comparison, the subcontractor of the current row (else the selected
        /// subcontractor) and the id of that subcontractor's independent cost estimate as the server
        /// holds it; no answer when there is no subcontractor.
        /// </summary>
        public void Handle(GetSubcontractorComparisonIndependentCostEstimateDetailsClientRequest message)
        {
            // The subcontractor on the grid's current row is preferred; otherwise the comparison's
            // selected subcontractor is used.
            var subcontractor = SelectedItem?.Model ?? GetSelectedSubcontractor();
            if (subcontractor == null)
            {
                return;
            }

            // A synchronous service call, made for every request. CostEstimate can be null when
            // the subcontractor has no estimate.
            var costEstimate = _costEstimateQueryService.GetSubcontractorComparisonCostEstimate(new GetSubcontractorComparisonCostEstimateRequest
            {
                SubcontractorComparisonId = SubcontractorComparisonId,
                SubcontractorId = subcontractor.Id
            }).CostEstimate;

            message.SubcontractorComparisonId = SubcontractorComparisonId;
            message.SubcontractorId = subcontractor.Id;
            // Guid.Empty stands for "no independent cost estimate", and the request is still
            // answered and marked handled.
            message.IndependentCostEstimateId = costEstimate?.Id ?? Guid.Empty;
            message.IsHandled = true;
        }

        private SubcontractorDataModel GetSelectedSubcontractor()
        {
            // Returns null when the comparison cannot be found.
            return _subcontractorComparisonProvider.TryGetComparison(SubcontractorComparisonId, out var comparison)
                ? comparison.GetSubcontractor(comparison.SelectedSubcontractorId)
                : null;
        }

        private void RefreshIfMine(Guid subcontractorComparisonId)
        {
            // Messages about other comparisons are ignored, so each open details screen refreshes
            // only for its own comparison.
            if (subcontractorComparisonId == SubcontractorComparisonId)
            {
                PopulateData();
            }
        }
    }
}

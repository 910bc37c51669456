/*
 * Shows the resource lines of one quotation comparison in line-number order and handles drops,
 * insert requests and scoped lookups for it. Inserts do not change Items directly: the whole
 * renumbered list is sent to the quotation command service. The rows are rebuilt only when a
 * resource-collection-updated message for this comparison arrives, after a fresh comparison is
 * taken from the provider. Drag-and-drop is handed to the drag-drop manager, which is kept on the
 * same lock scope as this view. Only that refresh replaces the comparison field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.QuotationComparisons.Details;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.QuotationResources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources
{
    /// <summary>
    /// The resources screen of one quotation comparison: its resource lines in line order. Resources
    /// dropped on it are inserted as new lines; the whole list goes to the server, which adds,
    /// renumbers and removes lines to match it.
    /// </summary>
    [ViewId("21BBE88E-2F79-415D-8218-4C289A16B628")]
    public class QuotationComparisonResourcesViewModel : ViewModel, IAmAQuotationComparisonResourcesViewModel, ISupportDragDrop,
        IHandle<GetQuotationComparisonClientRequest>,
        IHandle<GetQuotationComparisonResourceCountClientRequest>,
        IHandle<GetPasteBuilderPrerequisitesClientRequest<QuotationResourceViewModel>>,
        IHandle<InsertMultipleResourcesClientRequest>,
        IHandle<QuotationResourceCollectionUpdatedClientMessage>
    {
        private readonly IQuotationCommandService _quotationCommandService;
        private readonly IQuotationComparisonProvider _quotationComparisonProvider;
        private readonly QuotationResourceViewModel.Factory _itemFactory;
        private QuotationComparisonDataModel _quotationComparison;
        /// <summary>
        /// This is set from outside through SetIsLocked. While it is true, insert requests are
        /// marked handled but change nothing.
        /// </summary>
        private bool _isLocked;

        public QuotationComparisonResourcesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IQuotationCommandService quotationCommandService, IQuotationComparisonProvider quotationComparisonProvider,
            QuotationResourceViewModel.Factory itemFactory, QuotationComparisonResourcesDragDropManager dragDropManager,
            QuotationComparisonDataModel quotationComparisonDataModel)
            : base(clientEventBroker, securityProvider)
        {
            DragDropManager = dragDropManager;
            // The drag-drop manager gets this view's LockScope at once, and SetLockScope below
            // forwards any later scope to it, so drops act in the same scope as the view.
            DragDropManager.SetLockScope(LockScope);
            _quotationCommandService = quotationCommandService;
            _quotationComparisonProvider = quotationComparisonProvider;
            _itemFactory = itemFactory;
            _quotationComparison = quotationComparisonDataModel ?? throw new ArgumentNullException(nameof(quotationComparisonDataModel));
            LockRecordId = _quotationComparison.ResourceLockId;
            DisplayName = $"{_quotationComparison.Name} - Resources";
            LoadItems();
        }

        public BindableCollectionEx<QuotationResourceViewModel> Items { get; } = new BindableCollectionEx<QuotationResourceViewModel>();

        public QuotationComparisonDataModel QuotationComparison => _quotationComparison;

        /// <summary>
        /// Drops resources and cost schedule items of the current project on the grid.
        /// </summary>
        public IDragDropManager DragDropManager { get; }

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            DragDropManager?.SetLockScope(lockScope);
        }

        /// <summary>
        /// Each mouse and drag handler passes the event straight to the drag-drop manager and
        /// returns its results.
        /// </summary>
        public IEnumerable<IResult> OnPreviewMouseDown(MouseButtonEventArgs e) => DragDropManager.OnPreviewMouseDown(e);

        public IEnumerable<IResult> OnPreviewMouseMove(MouseEventArgs e) => DragDropManager.OnPreviewMouseMove(e);

        public IEnumerable<IResult> OnMouseMove(MouseEventArgs e) => DragDropManager.OnMouseMove(e);

        public IEnumerable<IResult> OnPreviewDrop(DragEventArgs e) => DragDropManager.OnPreviewDrop(e);

        public IEnumerable<IResult> OnDragOver(DragEventArgs e) => DragDropManager.OnDragOver(e);

        public IEnumerable<IResult> OnDragLeave(DragEventArgs e) => DragDropManager.OnDragLeave(e);

        public IEnumerable<IResult> OnGiveFeedback(GiveFeedbackEventArgs e) => DragDropManager.OnGiveFeedback(e);

        public bool IsLocked => _isLocked;

        public void SetIsLocked(bool isLocked)
        {
            _isLocked = isLocked;
            NotifyOfPropertyChange(nameof(IsLocked));
        }

        public void Handle(GetQuotationComparisonClientRequest request)
        {
            if (request.ScopeId != LockScope)
            {
                return;
            }

            request.Model = _quotationComparison;
            request.IsHandled = true;
        }

        public void Handle(GetQuotationComparisonResourceCountClientRequest request)
        {
            if (request.ScopeId != LockScope)
            {
                return;
            }

            // The count covers the rows currently loaded, which can lag behind an update that the
            // refresh has not yet applied.
            request.Count = Items.Count;
            request.IsHandled = true;
        }

        public void Handle(GetPasteBuilderPrerequisitesClientRequest<QuotationResourceViewModel> request)
        {
            if (request.ScopeId != LockScope)
            {
                return;
            }

            // Paste builders get the rows sorted by line number, whatever order Items is in at the
            // moment.
            request.AllItems = Items.OrderBy(i => i.LineNumber).ToArray();
            request.IsHandled = true;
        }

        /// <summary>
        /// Inserts the resources as new lines before the line number (at the end when it is past
        /// the last line), numbers all lines again from 1 and saves the list.
        /// </summary>
        public void Handle(InsertMultipleResourcesClientRequest request)
        {
            if (request.ScopeId != LockScope)
            {
                return;
            }

            // The request is marked handled before the checks, so a read-only or locked view, or
            // an empty resource list, still consumes it without inserting anything.
            request.IsHandled = true;
            if (IsReadOnly || IsLocked || request.Resources.Count == 0)
            {
                return;
            }

            // Existing lines are rebuilt as DTOs, and a row with no resource id is sent with
            // Guid.Empty.
            var lines = Items.OrderBy(i => i.LineNumber)
                .Select(i => new QuotationComparisonResourceDto(i.Id, i.ResourceId ?? Guid.Empty, i.QuotedQuantity, i.LineNumber))
                .ToList();
            var insertAt = Math.Max(0, Math.Min(request.InsertAtLineNumber - 1, lines.Count));
            var existingResourceIds = lines.Select(l => l.ResourceId).ToHashSet();
            // Resources already on the comparison are skipped, so dropping a resource that is
            // already present adds nothing. New lines get a fresh id, no quoted quantity and line
            // number 0 until they are renumbered below.
            var newLines = request.Resources
                .Where(r => !existingResourceIds.Contains(r.Id))
                .Select(r => new QuotationComparisonResourceDto(Guid.NewGuid(), r.Id, null, 0));
            lines.InsertRange(insertAt, newLines);

            var numbered = lines.Select((l, index) => new QuotationComparisonResourceDto(l.Id, l.ResourceId, l.QuotedQuantity, index + 1)).ToList();
            try
            {
                _quotationCommandService.UpdateQuotationResources(new UpdateQuotationResourcesRequest
                {
                    ComparisonId = _quotationComparison.Id,
                    Requests = numbered
                });
            }
            catch (Exception ex)
            {
                // A failed update only alerts the user with the innermost exception message, and
                // Items is unchanged either way.
                Alert.OfError("Insert Resources", ex.InnermostExceptionMessage());
            }
        }

        /// <summary>
        /// The server changed the comparison's resources: the lines are read again from the
        /// comparison provider.
        /// </summary>
        public void Handle(QuotationResourceCollectionUpdatedClientMessage message)
        {
            if (message.QuoteComparisonId != _quotationComparison.Id)
            {
                return;
            }

            // When the provider lacks the comparison, the old model is kept and the lines are
            // rebuilt from it.
            if (_quotationComparisonProvider.TryGetComparison(_quotationComparison.Id, out var comparison))
            {
                _quotationComparison = comparison;
                NotifyOfPropertyChange(nameof(QuotationComparison));
            }

            // Rows are rebuilt through Execute.OnUIThread so the bound collection changes on the
            // UI thread.
            Execute.OnUIThread(LoadItems);
        }

        private void LoadItems()
        {
            // The factory builds one row view model per resource line, ordered by LineNumber, and
            // all rows are replaced at once.
            Items.ReplaceWith(_quotationComparison.ComparisonResources
                .OrderBy(r => r.LineNumber)
                .Select(r => _itemFactory(r))
                .ToArray());
        }
    }
}

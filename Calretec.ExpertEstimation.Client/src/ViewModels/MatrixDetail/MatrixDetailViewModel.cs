/*
 * Shows one matrix's items, sorted by vertical then horizontal position, together with its
 * attributes and cost estimate templates, all loaded from the matrix provider in PopulateData. The
 * screen loads again when a matrix-change message names this matrix, and on every
 * templates-updated message. Scoped requests are answered with the data of the last load.
 * OperationHandler, rebuilt whenever the lock scope changes, runs the update operations built here
 * and by pastes. An activation context that carries an item id makes that item the selected one
 * after each load and on InitializeWith.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Matrices;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixAttributes;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using CostEstimateTemplatesMatrixInfoClientRequest = Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.MatrixCostEstimateTemplates.MatrixInfoClientRequest;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail
{
    /// <summary>
    /// The items of one matrix (opened from the matrices list or a cost estimate line's "go to
    /// matrix item" with a MatrixDetailActivationContext), with one column per matrix attribute,
    /// read from the matrix provider and read again when the matrix's items or attributes change.
    /// It answers its ribbon's requests for the matrix's id, name, attributes, templates and items.
    /// An input attribute's value typed into a cell goes to the server as a paste of it does.
    /// </summary>
    [ViewId("562B7536-3893-4FD5-A928-225399CD6DB8")]
    public class MatrixDetailViewModel : ViewModel, IHaveAttributes<IMatrixAttributeViewModel>, IHaveActivationContext, IMatchActivationContext,
        IHandle<MatrixDetailClientRequest>,
        IHandle<MatrixInfoClientRequest>,
        IHandle<CostEstimateTemplatesMatrixInfoClientRequest>,
        IHandle<MatrixItemsClientRequest>,
        IHandle<MatrixAttributesMetadataClientRequest>,
        IHandle<MatrixItemsListChangedClientMessage>,
        IHandle<MatrixAttributesUpdatedClientMessage>,
        IHandle<MatrixCostEstimateTemplatesUpdatedClientMessage>,
        IHandle<MatrixNameUpdatedClientMessage>,
        IHandle<InitializeWithClientMessage>, IHaveOperationHandler
    {
        private readonly IMatrixProvider _matrixProvider;
        private readonly UpdateMatrixAttributeOperation.Factory _updateAttributeOperationFactory;
        /// <summary>
        /// Both arrays start empty, so a request answered before the first load gets empty arrays
        /// rather than null.
        /// </summary>
        private IMatrixAttributeViewModel[] _attributes = new IMatrixAttributeViewModel[0];
        private CostEstimateTemplateViewModel[] _templates = new CostEstimateTemplateViewModel[0];
        private MatrixItemViewModel _selectedItem;

        public MatrixDetailViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider, Guid matrixId = default, IActivationContext activationContext = null,
            UpdateMatrixAttributeOperation.Factory updateAttributeOperationFactory = null)
            : base(clientEventBroker, securityProvider)
        {
            _matrixProvider = matrixProvider;
            _updateAttributeOperationFactory = updateAttributeOperationFactory;
            // Bound to the lock scope at construction; SetLockScope replaces it.
            OperationHandler = new OperationHandler(clientEventBroker, LockScope);
            ActivationContext = activationContext;
            // The matrix id of a MatrixDetailActivationContext takes precedence over the matrixId
            // argument.
            MatrixId = activationContext is MatrixDetailActivationContext context ? context.MatrixId : matrixId;
            Items = new BindableCollectionEx<MatrixItemViewModel>();
            // Each change to the selected items republishes the selection, together with the
            // focused item and all items.
            SelectedItems.CollectionChanged += (_, _) => PublishSelection();
        }

        public Guid MatrixId { get; }

        public string MatrixName { get; private set; }

        public IActivationContext ActivationContext { get; private set; }

        public BindableCollectionEx<MatrixItemViewModel> Items { get; }

        public MatrixItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                NotifyOfPropertyChange();
                // Also publishes when HighlightContextItem sets the focused item during a load.
                PublishSelection();
            }
        }

        /// <summary>
        /// The grid's selected items (its SelectedItems); with the focused item (SelectedItem, the
        /// grid's CurrentItem), the selection the screen's actions follow.
        /// </summary>
        public BindableCollectionEx<MatrixItemViewModel> SelectedItems { get; } = new BindableCollectionEx<MatrixItemViewModel>(false);

        private void PublishSelection() => PublishGridSelection(SelectedItems, _selectedItem, Items);

        public IEnumerable<IMatrixAttributeViewModel> Attributes => _attributes;

        public OperationHandler OperationHandler { get; private set; }

        /// <summary>
        /// A value typed into an input attribute's cell of a row, sent by the row's location.
        /// </summary>
        public bool UpdateAttribute(MatrixItemViewModel row, Guid attributeId, object value)
        {
            // Returns false without sending anything for an unknown attribute id, an attribute
            // that is not Input, or a value whose text does not parse as a decimal. Example:
            // typing 12.5 in an Input column sends one request at the row's location that maps
            // that attribute to 12.5.
            if (_attributes.FirstOrDefault(a => a.Id == attributeId)?.AttributeType != MatrixAttributeType.Input || !decimal.TryParse($"{value}", out var number))
            {
                return false;
            }

            var request = new MatrixAttributeUpdateRequestDto { Location = new MatrixItemLocation(row.Vertical, row.Horizontal) };
            request.NewValues.Add(attributeId, number);
            // True means the operation was handed to the handler, not that the server accepted it.
            OperationHandler.Execute(_updateAttributeOperationFactory(LockScope, MatrixId, new[] { request }, true));
            return true;
        }

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            // A new handler is created so operations run under the new scope; a handler fetched
            // earlier through OperationHandlerClientRequest stays on the old scope.
            OperationHandler = new OperationHandler(ClientEventBroker, lockScope);
        }

        public void Handle(OperationHandlerClientRequest message)
        {
            // No scope check is made, so any requester gets this screen's current handler.
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public override void PopulateData()
        {
            // A matrix the provider cannot find clears the items but leaves the name, attributes
            // and templates of the last load in place.
            if (!_matrixProvider.TryGetMatrix(MatrixId, out var matrix))
            {
                Items.ReplaceWith(new MatrixItemViewModel[0]);
                IsReady = true;
                return;
            }

            MatrixName = matrix.MatrixName;
            DisplayName = $"{matrix.MatrixName} - Matrix Items";
            NotifyOfPropertyChange(nameof(MatrixName));
            // Attributes are kept in SortOrder and templates by name. Both arrays are replaced
            // rather than changed in place, so arrays handed out earlier keep the old data.
            _attributes = matrix.MatrixAttributes.OrderBy(a => a.SortOrder).Select(a => (IMatrixAttributeViewModel)new MatrixAttributeViewModel(a)).ToArray();
            _templates = matrix.MatrixCostEstimateTemplates.OrderBy(t => t.Name).Select(t => new CostEstimateTemplateViewModel(t)).ToArray();
            Items.ReplaceWith(matrix.MatrixItems
                .OrderBy(item => item.Vertical)
                .ThenBy(item => item.Horizontal)
                .Select(item => new MatrixItemViewModel(item))
                .ToArray());
            // Attributes is a getter with no change notice of its own, so it is announced here,
            // after the items; the refresh message then carries this screen's lock scope.
            NotifyOfPropertyChange(nameof(Attributes));
            ClientEventBroker.PublishClientMessage(new RefreshMatrixAttributeColumnsScopedClientMessage(LockScope));
            // Runs after the items are replaced, so the highlighted id is searched for in the new
            // rows.
            HighlightContextItem();
            IsReady = true;
        }

        public bool MatchesActivationContext(IActivationContext activationContext)
        {
            // True only for a matrix detail context whose matrix id is this screen's matrix id.
            return activationContext is MatrixDetailActivationContext context && context.MatrixId == MatrixId;
        }

        public void Handle(InitializeWithClientMessage message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // Replacing the context means later loads highlight the new item too.
            ActivationContext = message.ActivationContext;
            HighlightContextItem();
        }

        private void HighlightContextItem()
        {
            if (ActivationContext is IHighlightByIdActivationContext context)
            {
                // An id not found in the rows keeps the current selection, and a context without
                // an id leaves it untouched.
                SelectedItem = Items.FirstOrDefault(item => item.Id == context.Id) ?? SelectedItem;
            }
        }

        public void Handle(MatrixDetailClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            message.MatrixId = MatrixId;
            message.MatrixName = MatrixName;
            message.Attributes = _attributes;
            message.Templates = _templates;
            // Items go out as a snapshot array, while attributes and templates go out as the
            // arrays this screen holds until its next load.
            message.Items = Items.ToArray();
            message.IsHandled = true;
        }

        public void Handle(MatrixInfoClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // Fills the same two fields as the templates-screen request below; the two handlers
            // differ only in message type.
            message.MatrixId = MatrixId;
            message.MatrixName = MatrixName;
            message.IsHandled = true;
        }

        public void Handle(CostEstimateTemplatesMatrixInfoClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            message.MatrixId = MatrixId;
            message.MatrixName = MatrixName;
            message.IsHandled = true;
        }

        public void Handle(MatrixItemsClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            message.Items = Items.ToArray();
            message.IsHandled = true;
        }

        public void Handle(MatrixAttributesMetadataClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            message.Items = _attributes;
            message.IsHandled = true;
        }

        public void Handle(MatrixItemsListChangedClientMessage message)
        {
            // Reloads only when this matrix is a key of the added or the removed map; a null map
            // counts as not containing it.
            if ((message.AddedMatrixItemIdsByMatrixId?.ContainsKey(MatrixId) ?? false)
                || (message.RemovedMatrixItemIdsByMatrixId?.ContainsKey(MatrixId) ?? false))
            {
                PopulateData();
            }
        }

        public void Handle(MatrixAttributesUpdatedClientMessage message)
        {
            // A null matrix id list never triggers a reload.
            if (message.MatrixIds != null && message.MatrixIds.Contains(MatrixId))
            {
                PopulateData();
            }
        }

        public void Handle(MatrixCostEstimateTemplatesUpdatedClientMessage message)
        {
            // No matrix check is made, so every templates-updated message reloads this screen.
            PopulateData();
        }

        public void Handle(MatrixNameUpdatedClientMessage message)
        {
            if (message.MatrixId == MatrixId)
            {
                // Reloads fully to pick up the new name for MatrixName and DisplayName.
                PopulateData();
            }
        }
    }
}

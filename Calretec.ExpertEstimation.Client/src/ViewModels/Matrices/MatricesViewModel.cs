/*
 * Lists every matrix from the matrix provider, sorted by name, and turns a grid edit into an
 * update. An edited cell goes to the first registered update strategy that covers its MatrixFields
 * value, or else into a fields operation run by this screen's operation handler. That handler is
 * bound to a lock scope and rebuilt when the scope changes. The handler and the item list are
 * handed out in answer to broker requests, and each change of focus publishes a selection message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices;
using Calretec.ExpertEstimation.Client.Providers;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices
{
    /// <summary>
    /// The project's matrices, from the matrix provider; it gives its scope's requests for its matrices, and the focused matrix is the selection its copy action receives.
    /// An edited cell goes through its field's update strategy, else the matrix fields operation, as an operation of the screen's handler.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.MatricesGroup), "Matrices", 10, "MX", "Open the matrices of the project.")]
    [ViewId(ViewIdReference.MatricesViewModelViewId)]
    public class MatricesViewModel : ViewModel, IHandle<MatricesClientRequest>, IHaveOperationHandler
    {
        private readonly IMatrixProvider _matrixProvider;
        private readonly IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> _updateStrategies;
        private readonly UpdateMatrixFieldsOperation.Factory _updateFieldsOperationFactory;
        private MatrixViewModel _focusedItem;

        public MatricesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider,
            IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies,
            UpdateMatrixFieldsOperation.Factory updateFieldsOperationFactory)
            : base(clientEventBroker, securityProvider)
        {
            _matrixProvider = matrixProvider;
            _updateStrategies = updateStrategies;
            _updateFieldsOperationFactory = updateFieldsOperationFactory;
            // Replaced in SetLockScope, so a handler bound to an earlier scope is not kept.
            OperationHandler = new OperationHandler(clientEventBroker, LockScope);
            DisplayName = "Matrices";
            Items = new BindableCollectionEx<MatrixViewModel>();
        }

        public BindableCollectionEx<MatrixViewModel> Items { get; }

        public OperationHandler OperationHandler { get; private set; }

        /// <summary>
        /// A value edited in the grid (the column's field name is the field's) goes to its field's
        /// update strategy, or else to the server as a matrix fields operation.
        /// </summary>
        public bool UpdateField(MatrixViewModel[] rows, string columnFieldName, object value, object oldValue)
        {
            // Returns false and sends nothing when the value is unchanged, when the column's field
            // name does not parse as MatrixFields, or when it parses to None.
            if (Equals(value, oldValue) || !Enum.TryParse(columnFieldName, out MatrixFields field) || field == MatrixFields.None)
            {
                return false;
            }

            // A strategy matches when its metadata's field flags contain every bit of the edited
            // field, so metadata declaring two fields combined matches an edit of either one. The
            // first match in enumeration order wins.
            var strategy = _updateStrategies.FirstOrDefault(s =>
                s.Metadata.FieldType == typeof(MatrixFields) && ((MatrixFields)s.Metadata.Field).HasFlag(field));
            if (strategy != null)
            {
                // Every row gets the same new and old value, so both arrays are as long as rows.
                // Value.Value creates the lazy strategy only on its first use.
                strategy.Value.Value.Execute(LockScope, rows.Cast<object>().ToArray(), field,
                    rows.Select(_ => value).ToArray(), rows.Select(_ => oldValue).ToArray());
                return true;
            }

            // With no matching strategy, one change per row, each with the same old and new value,
            // goes into a single operation for all rows.
            var builder = new UpdateMatrixFieldsOperationBuilder(_updateFieldsOperationFactory);
            foreach (var row in rows)
            {
                builder.AddChange(row.Id, field, oldValue, value);
            }

            OperationHandler.Execute(builder.GetOperation(LockScope));
            return true;
        }

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            OperationHandler = new OperationHandler(ClientEventBroker, lockScope);
        }

        /// <summary>
        /// Hands out whichever handler is current; unlike the matrices request, this compares no
        /// scope id.
        /// </summary>
        public void Handle(OperationHandlerClientRequest message)
        {
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public MatrixViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // Published on every set, even when the value is unchanged. A null focus publishes
                // an empty selection with a null focused item.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<MatrixViewModel>(LockScope,
                    value == null ? Array.Empty<MatrixViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            Items.ReplaceWith(_matrixProvider.GetAllMatrices().OrderBy(matrix => matrix.MatrixName).Select(matrix => new MatrixViewModel(matrix)).ToArray());
            // The rows are new instances, so focus is found again by id. It falls back to the
            // first row, or to null when the provider returns no matrices.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(MatricesClientRequest message)
        {
            // Requests from other scopes are ignored, so only the screen with the matching lock
            // scope answers with its items.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            message.Items = Items;
            message.IsHandled = true;
        }
    }
}

/*
 * Lists one matrix's cost estimate templates, sorted by name, each time PopulateData runs. It
 * keeps the grid's focused template published as the selection so the properties pane follows it.
 * The pane view model is created with this screen's lock scope, moved with it when the scope
 * changes, shown on request and disposed when the screen closes. Requests for the templates are
 * answered only within this screen's lock scope, with a copy of the current list.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.CostEstimateTemplates;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates
{
    /// <summary>
    /// The cost estimate templates of one matrix (opened from the matrix detail with its id and
    /// name), read from the matrix provider; it answers the screen's requests for its templates.
    /// </summary>
    [ViewId("105310F7-D569-4E22-9585-4632E77E264A")]
    public class MatrixCostEstimateTemplatesViewModel : ViewModel, IHandle<MatrixCostEstimateTemplatesClientRequest>,
        ISupportPropertiesPane, IHandle<ShowPropertiesPaneClientRequest>
    {
        private readonly IMatrixProvider _matrixProvider;

        public MatrixCostEstimateTemplatesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider, Guid matrixId, string matrixName,
            MatrixCostEstimateTemplatePropertiesViewModel.Factory propertiesViewModelFactory = null)
            : base(clientEventBroker, securityProvider)
        {
            // The factory is optional; without one the pane stays null, and every later use of it
            // is guarded by a null check.
            TemplatePropertiesViewModel = propertiesViewModelFactory?.Invoke(LockScope);
            _matrixProvider = matrixProvider;
            MatrixId = matrixId;
            MatrixName = matrixName;
            DisplayName = $"{matrixName} - Cost Estimate Templates";
            Items = new BindableCollectionEx<CostEstimateTemplateViewModel>();
        }

        public Guid MatrixId { get; }

        public string MatrixName { get; }

        public BindableCollectionEx<CostEstimateTemplateViewModel> Items { get; }

        /// <summary>
        /// The selected templates' properties.
        /// </summary>
        public MatrixCostEstimateTemplatePropertiesViewModel TemplatePropertiesViewModel { get; }

        public IPropertiesPaneViewModel PropertiesViewModel => TemplatePropertiesViewModel;

        private CostEstimateTemplateViewModel _focusedItem;

        public CostEstimateTemplateViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // Each focus change, including one to null, publishes a selection of at most one
                // template, with the full list as AllItems; a null focus sends an empty selection.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<CostEstimateTemplateViewModel>(LockScope,
                    value == null ? Array.Empty<CostEstimateTemplateViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            // Keeps the pane on the same scope as the screen, since the pane was created with the
            // scope the screen had at construction.
            TemplatePropertiesViewModel?.SetLockScope(lockScope);
        }

        public void Handle(ShowPropertiesPaneClientRequest message)
        {
            TemplatePropertiesViewModel?.DisplayPropertiesPane();
            // No scope check is made, and the request is marked handled even when no pane exists.
            message.IsHandled = true;
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // Only a close disposes the pane; a deactivation without close keeps it.
            if (close)
            {
                TemplatePropertiesViewModel?.Dispose();
            }
        }

        public override void PopulateData()
        {
            // A matrix the provider cannot find yields an empty list rather than an error.
            var templates = _matrixProvider.TryGetMatrix(MatrixId, out var matrix)
                ? matrix.MatrixCostEstimateTemplates.OrderBy(template => template.Name).Select(template => new CostEstimateTemplateViewModel(template)).ToArray()
                : new CostEstimateTemplateViewModel[0];

            Items.ReplaceWith(templates);
            // After a reload, focus goes to the template with the previously focused id, else to
            // the first template, else to null. Example: with B focused and a reload listing A, B,
            // C, the new B view model is found by id and stays focused.
            FocusedItem = Items.FirstOrDefault(template => template.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(MatrixCostEstimateTemplatesClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // ToArray hands out a snapshot, so later reloads do not change the requester's array.
            message.Items = Items.ToArray();
            message.IsHandled = true;
        }
    }
}

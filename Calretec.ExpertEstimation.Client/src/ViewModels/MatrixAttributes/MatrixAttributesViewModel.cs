/*
 * Shows the attributes of one matrix, found by id through the matrix provider and sorted by sort
 * order. It keeps a focused attribute and publishes each change of focus as a selection message.
 * An initialize message for this screen's lock scope replaces the activation context. When that
 * context names an attribute, the attribute with that name is focused. The name is matched against
 * the items loaded at that moment, so it can only find an attribute after PopulateData has filled
 * the list.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixAttributes
{
    /// <summary>
    /// The attributes of one matrix (opened with its id), from the matrix provider; the focused attribute is the selection its copy action receives.
    /// Opened for an attribute (Go To Definition), it focuses that attribute.
    /// </summary>
    [ViewId(ViewIdReference.MatrixAttributesViewModelViewId)]
    public class MatrixAttributesViewModel : ViewModel, IHaveActivationContext, Caliburn.Micro.IHandle<InitializeWithClientMessage>
    {
        private readonly IMatrixProvider _matrixProvider;
        private MatrixAttributeViewModel _focusedItem;

        public MatrixAttributesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IMatrixProvider matrixProvider, Guid matrixId, IActivationContext activationContext = null)
            : base(clientEventBroker, securityProvider)
        {
            _matrixProvider = matrixProvider;
            // Optional and only stored; focusing by name happens when an initialize message
            // arrives.
            ActivationContext = activationContext;
            MatrixId = matrixId;
            DisplayName = "Matrix Attributes";
            Items = new BindableCollectionEx<MatrixAttributeViewModel>();
        }

        public Guid MatrixId { get; }

        public IActivationContext ActivationContext { get; private set; }

        public BindableCollectionEx<MatrixAttributeViewModel> Items { get; }

        public MatrixAttributeViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<MatrixAttributeViewModel>(LockScope,
                    value == null ? Array.Empty<MatrixAttributeViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // An unknown matrix id gives an empty list and a null focus rather than an error.
            Items.ReplaceWith((_matrixProvider.TryGetMatrix(MatrixId, out var matrix) ? matrix.MatrixAttributes : Enumerable.Empty<MatrixAttributeDataModel>())
                .OrderBy(attribute => attribute.SortOrder).Select(attribute => new MatrixAttributeViewModel(attribute)).ToArray());
            // Rows are rebuilt on each call, so focus is found again by id, falling back to the
            // first attribute.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(InitializeWithClientMessage message)
        {
            // Messages for other scopes are ignored and leave the activation context unchanged.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            ActivationContext = message.ActivationContext;
            if (ActivationContext is IHighlightByNameActivationContext context)
            {
                // Names are compared without regard to case. With no match the current focus is
                // kept, though setting it again still publishes the selection.
                FocusedItem = Items.FirstOrDefault(item => string.Equals(item.Name, context.Name, StringComparison.OrdinalIgnoreCase)) ?? FocusedItem;
            }
        }
    }
}
